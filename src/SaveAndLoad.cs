/*
 * Saves and loads the whole level to a file under the persistent data path, on F5 and F9 or by
 * direct call. The json flag chooses between the JSON serializer and the binary one, and it must
 * match between a save and its load. After loading, a coroutine waits for the end of the frame,
 * then reloads every inventory item and rebuilds the animal bot list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Serialization;

public class SaveAndLoad : MonoBehaviour {

    static SaveAndLoad _instance;

    public static SaveAndLoad Instance
    {
        get
        {
            // The instance is found on first use and cached, and it is searched for again on each
            // call while none is found.
            if (_instance == null) _instance = FindObjectOfType<SaveAndLoad>();
            return _instance;
        }
    }

    public string fileName = "test";

    public bool json = true;

    // Update is called once per frame
    void Update () {
	    if (Input.GetKeyDown(KeyCode.F5))
        {
            Save();
        }

        if (Input.GetKeyDown(KeyCode.F9))
        {
            Load();
        }
	}

    public void Save()
    {
        if (json)
        {
            JSONLevelSerializer.SerializeLevelToFile(fileName);
        }
        else
        {
            byte[] savedLevel;
            string serializedDataStr = LevelSerializer.SerializeLevel();

            // Text that starts with the 13-character NOCOMPRESSION marker is Base64 after the
            // marker, and anything else is decompressed. Both paths yield raw bytes to write.
            if (serializedDataStr.StartsWith("NOCOMPRESSION"))
            {
                savedLevel = Convert.FromBase64String(serializedDataStr.Substring(13));
            }
            else
            {
                savedLevel = CompressionHelper.Decompress(serializedDataStr);
            }

            SaveToFile(savedLevel, fileName);
        }

	    Debug.Log("InventoryBackpack.Instance.itemsDictionary.Count == " + InventoryBackpack.Instance.itemsDictionary.Count);
	}

    public void Load()
    {
	    // A missing save file makes Load do nothing.
	    if (!File.Exists(GetFileName(fileName))) return;

	    byte[] levelLoadData = LoadFromFile(fileName);
        if (json)
        {
            // JSON saves are read back as UTF-8 text and unescaped before loading.
            string levelEncoded = System.Text.Encoding.UTF8.GetString(levelLoadData);
            string levelDecoded = UnitySerializer.UnEscape(levelEncoded);
            JSONLevelSerializer.LoadNow(levelDecoded);
        }
        else
        {
            LevelSerializer.LoadNow(levelLoadData);

        }

        StartCoroutine(RefreshInventory());


    }

    IEnumerator RefreshInventory()
    {
        yield return new WaitForEndOfFrame();
        foreach (var item in InventoryBackpack.Instance.itemsDictionary.Values)
        {
            item.ReloadData();
        }

        foreach (var item in InventoryHotPanel.Instance.itemsDictionary.Values)
        {
            item.ReloadData();
        }

        SpawnAnimalBot.Bots = FindObjectsOfType<AnimalBotController>().ToList();
    }

    private string GetFileName(string filename)
    {
	    // A null name falls back to a default file name.
	    return Application.persistentDataPath + "/" + (filename ?? "test_output.txt");
    }

    private void SaveToFile(byte[] data, string filename)
    {
	    // File.Create replaces any existing save of that name.
	    FileStream stream = File.Create(GetFileName(filename));
	    stream.Write(data, 0, data.Length);
	    stream.Flush();
	    stream.Close();
    }

    private byte[] LoadFromFile(string filename)
    {
	    return File.ReadAllBytes(GetFileName(filename));
    }
}
