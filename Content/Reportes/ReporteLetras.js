// Script of the Reportes/ReporteLetras page.
