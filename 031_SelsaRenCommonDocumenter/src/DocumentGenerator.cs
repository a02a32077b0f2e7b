// The output writer lives in Helpers, where the generators import it from; a few files (the column generator
// interface, some data sources and generators) name it without importing Helpers, so the name is given to all files.
global using DocumentGenerator = SelsaRen.Common.Documenter.Helpers.DocumentGenerator;
