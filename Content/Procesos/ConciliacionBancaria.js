// Script of the Procesos/ConciliacionBancaria page.
