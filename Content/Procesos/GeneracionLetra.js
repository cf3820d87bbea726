// Script of the Procesos/GeneracionLetra page.
