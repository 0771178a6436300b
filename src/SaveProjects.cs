/*
 * Keeps three profile strings, read from and written to Data, in one binary file built from the
 * app's persistent data path. Awake sets that path and loads the file, so the static Load, Save
 * and Delete depend on Awake having run first. Save writes the current Data values and then loads
 * them back, and Escape removes the file when all three slots read "New Profile".
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

public class SaveProjects : MonoBehaviour
{
    [System.Serializable]
    private class SaveManager
    {
        public string file1;
        public string file2;
        public string file3;
    }

    private sealed class SaveManagerBinder : SerializationBinder
    {
        public override System.Type BindToType(string assemblyName, string typeName)
        {
            // Only SaveManager is accepted when reading; any other type name in the stream stops
            // Load with a SerializationException.
            if (typeName == typeof(SaveManager).FullName)
            {
                return typeof(SaveManager);
            }
            throw new SerializationException("Unexpected type in save file: " + typeName);
        }
    }

    static string path;

    [Header("--------Menu--------")]
    public string file1;
    public string file2;
    public string file3;

    void Awake()
    {
	Application.targetFrameRate = 300;
	path = Application.persistentDataPath + "_GodBlessThisGame.ppap";
	Load ();
    }

    void Start()
    {
    }

    void Update()
    {
	/* Keyboard shortcut:
	 * ESC - Delete All Profiles
	*/
	
	if (Input.GetKeyDown(KeyCode.Escape))
	{
	    // Delete removes only the file; Data keeps its current values until the next Load.
	    if (Data.file1.Equals("New Profile") && Data.file2.Equals("New Profile") && Data.file3.Equals("New Profile"))
	    {
		Delete();
	    }
	}
    }

    public static void Load()
    {
	// When no file exists yet, Data keeps whatever values it already had.
	if (File.Exists(path))
	{
	    BinaryFormatter bf = new BinaryFormatter();
	    bf.Binder = new SaveManagerBinder();
	    FileStream file = File.Open(path, FileMode.Open);
	    SaveManager data = (SaveManager)bf.Deserialize(file);

	    Data.file1 = data.file1;
	    Data.file2 = data.file2;
	    Data.file3 = data.file3;

	    file.Close();
	}
    }

    public static void Save()
    {
	BinaryFormatter bf = new BinaryFormatter();
	FileStream file = File.Create(path);

	SaveManager data = new SaveManager();

	data.file1 = Data.file1;
	data.file2 = Data.file2;
	data.file3 = Data.file3;

	bf.Serialize(file, data);
	file.Close();

	Load();
    }

    public static void Delete()
    {
	if (File.Exists(path))
	{
	    File.Delete(path);
	}
    }
}
