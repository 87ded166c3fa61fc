// placeholder until this stand-in is written
