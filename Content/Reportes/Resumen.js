// Script of the Reportes/Resumen page.
