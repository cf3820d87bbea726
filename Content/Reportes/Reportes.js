// Script of the Reportes/Reportes page.
