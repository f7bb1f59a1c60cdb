// The start: plays Unity's part. dotnet run --project exemplo -- <Escea>
using System;

Consola.Executar(args.Length > 0 ? args[0] : "InicioVolta", Console.In, Console.Out);
