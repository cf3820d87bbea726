// Script of the Reportes/ReporteDocumentoCancelado page.
