global using static telvaTro.Core;
