/*
 * Starts a game straight away by writing tempData.dat with difficulty 1 and an empty seed, then
 * loading the Scene_World_Fire scene.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class Menu_Play_Quick : MonoBehaviour
{
    public void QuickPlay()
    {
        BinaryFormatter bf = new BinaryFormatter();
        FileStream saveFile = File.Create(Application.persistentDataPath + "/tempData.dat");

        TempData data = new TempData();
        data.game_Difficulty = 1;
        data.save_World_Seed_Temp = string.Empty;

        bf.Serialize(saveFile, data);
        saveFile.Close();

        print("Saved temp data...");

        Application.LoadLevel("Scene_World_Fire");
    }
}
