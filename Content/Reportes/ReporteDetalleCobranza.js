// Script of the Reportes/ReporteDetalleCobranza page.
