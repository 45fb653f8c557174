/*
 * Runs the difficulty menu that leads into a world scene. Start reads the world scene name from
 * tempData.dat, if the file exists, through a binder that limits which types may be deserialized.
 * Picking a preset or custom difficulty rewrites that file with the difficulty and the player
 * seed, then loads the scene. ActivateMenu and DeactivateMenu swap this canvas with the new-world
 * and load-seed canvases.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

public class Menu_Game_Difficulty : MonoBehaviour
{
    private Canvas ui_Canvas_New_World;
    private Canvas ui_Canvas_Load_World;

    private Toggle ui_Toggle_Difficulty_Easy;
    private Toggle ui_Toggle_Difficulty_Normal;
    private Toggle ui_Toggle_Difficulty_Hard;

    public string scene_World;
    public int game_Difficulty;
    public string seed_Player_Defined;

    void Start()
    {
        ui_Canvas_New_World = GameObject.Find("UI_Canvas_New_World").GetComponent(typeof(Canvas)) as Canvas;
        ui_Canvas_Load_World = GameObject.Find("UI_Canvas_Load_Seed").GetComponent(typeof(Canvas)) as Canvas;

        ui_Toggle_Difficulty_Easy = transform.FindChild("Toggle_Difficulty_Easy").GetComponent(typeof(Toggle)) as Toggle;
        ui_Toggle_Difficulty_Normal = transform.FindChild("Toggle_Difficulty_Normal").GetComponent(typeof(Toggle)) as Toggle;
        ui_Toggle_Difficulty_Hard = transform.FindChild("Toggle_Difficulty_Hard").GetComponent(typeof(Toggle)) as Toggle;

        // Only world_Selected is taken from the file; with no file, scene_World keeps its
        // inspector value.
        if (File.Exists(Application.persistentDataPath + "/tempData.dat"))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new TempDataBinder();
            using FileStream loadFile = File.Open(Application.persistentDataPath + "/tempData.dat", FileMode.Open);
            TempData data = (TempData)bf.Deserialize(loadFile);
            loadFile.Close();

            scene_World = data.world_Selected;

            print("Loaded temp data...");
        }
    }

    public void ActivateMenu()
    {
        ui_Canvas_New_World.enabled = false;
        ui_Canvas_Load_World.enabled = false;

        (gameObject.GetComponent(typeof(Canvas)) as Canvas).enabled = true;
    }

    public void DeactivateMenu()
    {
        GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        GetComponent<AudioSource>().Play();

        ui_Canvas_New_World.enabled = true;
        ui_Canvas_Load_World.enabled = true;

        (gameObject.GetComponent(typeof(Canvas)) as Canvas).enabled = false;
    }

    /// <summary>
    /// Expects 1, 2 or 3. Any other value skips the toggle changes, but it is still saved and the
    /// scene still loads.
    /// </summary>
    public void GameDifficulty(int difficulty)
    {
        // Turn other two toggles off.
        if (difficulty == 1)
        {
            ui_Toggle_Difficulty_Normal.isOn = false;
            ui_Toggle_Difficulty_Hard.isOn = false;
        }

        else if (difficulty == 2)
        {
            ui_Toggle_Difficulty_Easy.isOn = false;
            ui_Toggle_Difficulty_Hard.isOn = false;
        }

        else if (difficulty == 3)
        {
            ui_Toggle_Difficulty_Normal.isOn = false;
            ui_Toggle_Difficulty_Easy.isOn = false;
        }

        GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        GetComponent<AudioSource>().Play();

        game_Difficulty = difficulty;

        BinaryFormatter bf = new BinaryFormatter();
        // File.Create overwrites the whole file with a fresh TempData holding only the difficulty
        // and the seed.
        FileStream saveFile = File.Create(Application.persistentDataPath + "/tempData.dat");

        TempData data = new TempData();
        data.game_Difficulty = game_Difficulty;
        data.save_World_Seed_Temp = seed_Player_Defined;

        bf.Serialize(saveFile, data);
        saveFile.Close();

        print("Saved temp data...");

        Application.LoadLevel(scene_World); // Instead of showing the new World canvas
    }

    public void CustomGameDifficulty(string difficulty)
    {
        GetComponent<AudioSource>().pitch = Random.Range(0.9f, 1.1f);
        GetComponent<AudioSource>().Play();

        // A failed parse sets game_Difficulty to 0, which the check below raises to 1, as it does
        // any negative number. For example, "abc" and "-2" both give 1, while "7" stays 7.
        int.TryParse(difficulty, out game_Difficulty);

        if (game_Difficulty <= 0)
            game_Difficulty = 1;

        BinaryFormatter bf = new BinaryFormatter();
        FileStream saveFile = File.Create(Application.persistentDataPath + "/tempData.dat");

        TempData data = new TempData();
        data.game_Difficulty = game_Difficulty;
        data.save_World_Seed_Temp = seed_Player_Defined;

        bf.Serialize(saveFile, data);
        saveFile.Close();

        print("Saved temp data...");

        Application.LoadLevel(scene_World); // Instead of showing the new World canvas
    }

    // Only lets the temp data file resolve the game's own types and plain data types.
    private sealed class TempDataBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves the requested type and accepts it only if it comes from the same assembly as
        /// TempData, is a primitive, is string, or is in System.Collections.Generic. Anything else,
        /// or a name that does not resolve, throws SerializationException and stops Deserialize.
        /// </summary>
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            System.Type type = System.Type.GetType(typeName + ", " + assemblyName);

            if (type != null && (type.Assembly == typeof(TempData).Assembly || type.IsPrimitive || type == typeof(string) || type.Namespace == "System.Collections.Generic"))
                return type;

            throw new SerializationException("Unexpected type in temp data: " + typeName);
        }
    }
}
