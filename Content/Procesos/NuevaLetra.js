// Script of the Procesos/NuevaLetra page.
