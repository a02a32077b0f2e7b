// The search screens and the options screen of 110, which the add-in names without their namespaces.
global using SelsaRen.Search.Controls;
global using SelsaRen.Search.Forms;
