/*
 * Holds one global ISave, which stays null until Init runs.
 */
using UnityEngine;

public class SaveFactory
{
    private static ISave saveBase;

    public static void Init()
    {
		saveBase = new SaveSQL();
        saveBase.Init();
    }

    public static ISave GetFactory()
    {
        return saveBase;
    }
}
