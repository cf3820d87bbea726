// Script of the Procesos/AprobarPago page.
