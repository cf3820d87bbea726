// Script of the Reportes/ReporteEstadoCuenta page.
