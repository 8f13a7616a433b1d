/*
 * Holds the design data, the lock list and the popup, and keeps the lock list in save.json under
 * the persistent data path: Awake loads it and SaveProgress writes it as JSON.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UniRx;
using UnityEngine;

public class Game : MonoBehaviour {
    public DataBase db;
    public DataSave dataSave;
    public RxPopup rxPopup;
    public CompositeDisposable adsDisposible = new CompositeDisposable();

    string savePath { get { return Path.Combine(Application.persistentDataPath, "save.json"); } }

    // A save written by SaveProgress replaces the starting one.
    void Awake() {
        if (File.Exists(savePath)) {
            dataSave = JsonUtility.FromJson<DataSave>(File.ReadAllText(savePath));
        }
    }

    public void SaveProgress(DataSave data) {
        // Overwrites the whole file.
        File.WriteAllText(savePath, JsonUtility.ToJson(data));
    }
}

[Serializable]
public class DataBase {
    public List<Sprite> tattooSpriteList, tattooBtnSpriteList;
    public List<int> tattooNumInCategory;
}

[Serializable]
public class DataSave {
    public List<bool> itemLockList;
}
