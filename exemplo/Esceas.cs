using UnityEngine;

// As esceas que Unity cargaría, rexistradas polo seu nome
public static class Esceas
{
    public static void Rexistrar()
    {
        Motor.esceas["InicioVolta"] = EsceaInicioVolta.Construir;
        Motor.esceas["Xogo"] = EsceaXogo.Construir;
        Motor.esceas["Tenda"] = EsceaTenda.Construir;
        Motor.esceas["Records"] = EsceaRecords.Construir;
    }
}
