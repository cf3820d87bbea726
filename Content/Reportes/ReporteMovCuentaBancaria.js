// Script of the Reportes/ReporteMovCuentaBancaria page.
