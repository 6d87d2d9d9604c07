/*
 * Holds all game progress in one GameData object in memory, exposes its fields through properties,
 * and moves it to and from a binary file in the platform's persistent data folder. loadData must
 * run first: it reads the file if present, otherwise fills in defaults and writes a new file.
 * saveData writes the current object to that file, and purge deletes the file without resetting
 * the object in memory. A custom binder limits which types the formatter will restore.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// Класс GameMemory
/// Представляет собой доступ к сериализованному файлу, который хранит в себе все данные об игре
/// </summary>
public class GameMemory
{
    private const string filename = @"/wvz-won.dat";

    private string path;
    private FileStream file;

    private GameData gd = new GameData();
    private BinaryFormatter bf = new BinaryFormatter { Binder = new GameDataBinder() };

    public GameMemory()
    {
        // The file name begins with a slash, so plain concatenation places the file inside the
        // persistent data folder.
        path = Application.persistentDataPath + filename;
    }

    public string version
    {
        get { return gd.version; }
        set { gd.version = value; }
    }

    public float levelPercent
    {
        // Progress toward the next level as a fraction, e.g. 50 xp against a requirement of 200
        // gives 0.25; the float casts keep integer division from truncating it to 0.
        get { return (float)xp / (float)ShipLoadout.getXpAmountForLevel(level); }
    }

    public int armor
    {
        get { return gd.armor; }
        set { gd.armor = value; }
    }

    public int level
    {
        get { return gd.level; }
        set { gd.level = value; }
    }

    public int xp
    {
        get { return gd.xp; }
        set {
            // At level 10 or above, assignments are ignored and the stored xp stays unchanged.
            if (level < 10) gd.xp = value;
        }
    }

    public int oldXp
    {
        get { return gd.oldXp; }
        set { gd.oldXp = value; }
    }

    public string centerWeapon
    {
        get { return gd.centerWeapon; }
        set { gd.centerWeapon = value; }
    }

    public string sideWeapon
    {
        get { return gd.sideWeapon; }
        set { gd.sideWeapon = value; }
    }

    public float fireFrqMod
    {
        get { return gd.fireFrqMod; }
        set { gd.fireFrqMod = value; }
    }

    public int currentMission
    {
        get { return gd.currentMission; }
        set { gd.currentMission = value; }
    }

    public Color bodyColor
    {
        // Only red, green and blue are stored, so alpha from the setter is lost and the getter's
        // three-argument Color has alpha 1.
        get { return new Color(gd.bodyColor.r, gd.bodyColor.g, gd.bodyColor.b); }
        set
        {
            gd.bodyColor.r = value.r;
            gd.bodyColor.g = value.g;
            gd.bodyColor.b = value.b;
        }
    }

    public Color strokeColor
    {
        get { return new Color(gd.strokeColor.r, gd.strokeColor.g, gd.strokeColor.b); }
        set
        {
            gd.strokeColor.r = value.r;
            gd.strokeColor.g = value.g;
            gd.strokeColor.b = value.b;
        }
    }

    public void loadData()
    {
        if (File.Exists(path))
        {
            file = File.Open(path, FileMode.Open);
            // The as cast yields null instead of throwing when the root object is not a GameData.
            gd = bf.Deserialize(file) as GameData;
            file.Close();
        }
        else
        {
            // Defaults are written straight away so the next call finds a file to read.
            gd.defaultSettings();
            saveData();
        }
    }

    public void saveData()
    {
        FileMode mode = (File.Exists(path)) ? FileMode.Open : FileMode.Create;
        file = new FileStream(path, mode);
        bf.Serialize(file, gd);
        file.Close();
    }

    public void purge()
    {
        if (File.Exists(path))
        {
            File.Delete(path);
        }
    }

    public MissionData getMission(int _id)
    {
        // With the defaults the array has 50 entries, so valid ids are 0 to 49; any other id
        // throws IndexOutOfRangeException.
        return gd.Missions[_id];
    }

    public void setMission(int _id, string _rating)
    {
        gd.Missions[_id].rating = _rating;
    }
}

// Ограничивает типы, которые могут быть восстановлены из файла сохранения
sealed class GameDataBinder : SerializationBinder
{
    /// <summary>
    /// Returning null lets the formatter resolve the type itself; any type that matches neither
    /// rule below throws and stops deserialization.
    /// </summary>
    public override Type BindToType(string assemblyName, string typeName)
    {
        // Array types are checked by their element type, so MissionData[] passes as MissionData.
        string name = typeName.EndsWith("[]") ? typeName.Substring(0, typeName.Length - 2) : typeName;
        string asm = assemblyName ?? string.Empty;

        if (asm.StartsWith(typeof(GameData).Assembly.GetName().Name) &&
            (name == typeof(GameData).FullName || name == typeof(MissionData).FullName || name == typeof(RGB).FullName))
        {
            return null;
        }

        // Covers the core library types the save holds: strings and the generic Dictionary fields
        // together with their helper types.
        if (asm.StartsWith("mscorlib") &&
            (name.StartsWith("System.Collections.Generic.") || name == "System.String"))
        {
            return null;
        }

        throw new SerializationException("Unexpected type in save data: " + typeName);
    }
}

[Serializable]
class GameData
{
    public string version = string.Empty;

    public int armor;

    public int level;
    public int xp;
    public int oldXp;

    public string centerWeapon;
    public string sideWeapon;

    public float fireFrqMod;

    public int currentMission;
    public MissionData[] Missions;

    public RGB bodyColor;
    public RGB strokeColor;

    public Dictionary<string, string> Achievments = new Dictionary<string, string>();
    public Dictionary<string, string> CosmeticAddons = new Dictionary<string, string>();
    public Dictionary<string, string> BattleAddons = new Dictionary<string, string>();
    public Dictionary<string, string> Abilities = new Dictionary<string, string>();
    public Dictionary<string, string> Settings = new Dictionary<string, string>();

    public void defaultSettings()
    {
        armor = 4;

        level = 1;
        xp = 0;

        centerWeapon = "Pulse";
        sideWeapon = "Pulse";

        fireFrqMod = -0.04f;

        currentMission = 0;
        // Fifty mission slots, each given an empty rating in the loop below.
        Missions = new MissionData[50];

        bodyColor = new RGB(GameGraphics.COLOR_MAT_BLACK.r, GameGraphics.COLOR_MAT_BLACK.g, GameGraphics.COLOR_MAT_BLACK.b);
        strokeColor = new RGB(GameGraphics.COLOR_MAT_CYAN.r, GameGraphics.COLOR_MAT_CYAN.g, GameGraphics.COLOR_MAT_CYAN.b);

        for (int i=0; i<50; i++)
        {
            Missions[i] = new MissionData();
            Missions[i].rating = string.Empty;
        }
    }
}

[Serializable]
public class MissionData
{
    public string rating;
    public string boss;
    public int hiScores;
    public int scores;
    public int time;
}

[Serializable]
public class RGB
{
    public float r;
    public float g;
    public float b;

    public RGB (float _r, float _g, float _b)
    {
        r = _r;
        g = _g;
        b = _b;
    }
}
