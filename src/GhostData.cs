/*
 * Stores recorded ghost runs for multiplayer seeds in one text file per seed under the persistent
 * data path, and loads them into the shared static ghostDatas list. On the first Load ever, the
 * bundled resource copies are written out to that folder. Each ghost takes two lines: an
 * underscore-separated header and a semicolon-separated list of positions. SaveAppend writes them
 * and Load reads them back in that same order. Save rewrites the file of the seed held by the
 * first list entry, and CheckForMaxGhostDatas trims that seed's ghosts around a stored average
 * finish time before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public class GhostData
{
    public eBike bike;
    public int upg_speed;
    public int upg_handling;
    public int upg_brake;
    public float effectiveSpeed;

    public int randomSeed;
    public float finishTime;

    public List<BikePosition> bps;
    /// <summary>
    /// Shared list that Load replaces and that Save and CheckForMaxGhostDatas read and rewrite.
    /// </summary>
    public static List<GhostData> ghostDatas;

    /// <summary>
    /// Path prefix; the seed and ".txt" are appended to it to name each seed's file.
    /// </summary>
    private static string file = Application.persistentDataPath + "/GhostDatas_";
    private static void PrepareGhostData()
    {
        foreach(int seed in GameLogic.MULTIPLAYER_RANDOM_SEEDS)
        {
            // Remove the .txt from the seed.
            TextAsset _file = Resources.Load<TextAsset>("GhostDatas_" + seed.ToString());
            string _text = _file.text;

            string[] values = _text.Split(new char[] { '\n' });

            string _path = GhostData.file + seed.ToString() + ".txt";


            StreamWriter _sw = null;
            // A file is copied only when the destination is absent, so runs already appended by
            // SaveAppend are kept; finding an existing file ends the whole method.
            if (!File.Exists(_path)) _sw = File.CreateText(_path);
            else
            {
                Debug.Log("GhostData at PersistentDataPath already exists!"); 
                return;
            }
            
            // do not write last which is "empty"
            for (int i = 0; i < values.Length - 1; i++)
            {
                _sw.WriteLine(values[i]);
            }

            _sw.Close();    
        }



        return;
    }

    public static void Load(int seed)
    {
        // The flag is set before copying, so PrepareGhostData runs on the first Load only.
        if( PlayerPrefs.GetInt("IS_FIRST_LOAD_GHOST_DATA", 0) == 0 )
        {
            PlayerPrefs.SetInt("IS_FIRST_LOAD_GHOST_DATA", 1);
            PrepareGhostData();
        }
        List<string> datas = new List<string>();
        List<string> bps = new List<string>();

        string file = GhostData.file + seed.ToString() + ".txt";


        if (File.Exists(file))
        {
            StreamReader sr = File.OpenText(file);
            string line = " ";
            int lineCounter = 0;
            while (line != null)
            {
                line = sr.ReadLine();
                if (line == null || line == string.Empty)
                    break;
                // Even lines (0, 2, ...) are headers and odd lines are position lists, so the nth
                // header pairs with the nth position line; reading stops at the first empty line.
                if (lineCounter % 2 == 0)
                    datas.Add(line);
                else
                    bps.Add(line);
                lineCounter++;
            }
            sr.Close();
        }
        else
        {
            Debug.LogError("Could not Open the file: " + file + " for reading.");
            return;
        }

        ghostDatas = new List<GhostData>();

        for (int i = 0; i < datas.Count; i++)
        {
            string header = datas[i];
            GhostData gd = new GhostData();

            // Header fields in order: bike, speed, handling and brake upgrades, effective speed,
            // seed, finish time.
            string[] vals = header.Split(new char[] { '_' });

            gd.bike = (eBike)int.Parse(vals[0]);
            gd.upg_speed = int.Parse(vals[1]);
            gd.upg_handling = int.Parse(vals[2]);
            gd.upg_brake = int.Parse(vals[3]);
            gd.effectiveSpeed = float.Parse(vals[4]);
            gd.randomSeed = int.Parse(vals[5]);
            gd.finishTime = float.Parse(vals[6]);


            ghostDatas.Add(gd);
        }

        // Position lines are matched to headers by index, so each header needs its position line
        // right after it in the file.
        for (int i = 0; i < bps.Count; i++)
        {
            string positions = bps[i];
            ghostDatas[i].bps = new List<BikePosition>();

            string[] entries = positions.Split(new char[] { ';' });
            string[] vals;
            foreach (string entry in entries)
            {
                vals = entry.Split(new char[] { '#' });
                Vector2 pos = new Vector2();

                pos.x = float.Parse(vals[0]);
                pos.y = float.Parse(vals[1]);

                Vector3 angles = new Vector3();
                // Entries with only two fields keep zero angles.
                if (vals.Length == 5)
                {
                    angles.x = float.Parse(vals[2]);
                    angles.y = float.Parse(vals[3]);
                    angles.z = float.Parse(vals[4]);
                }

                BikePosition bp = new BikePosition(pos, angles);
                ghostDatas[i].bps.Add(bp);
            }
        }
    }

    public static void SaveAppend(GhostData gd)
    {
        string bps = string.Empty;
        for (int i = 0; i < gd.bps.Count; i++)
        {
            BikePosition _bp = gd.bps[i];
            // "#.0" keeps one decimal and drops a leading zero: 12.34 becomes "12.3" and 0 becomes
            // ".0", which float.Parse in Load reads back.
            string s = _bp.pos.x.ToString("#.0")
            + "#"
            + _bp.pos.y.ToString("#.0")
            + "#"
            + _bp.rot.x.ToString("#.0")
            + "#"
            + _bp.rot.y.ToString("#.0")
            + "#"
            + _bp.rot.z.ToString("#.0");
            bps += s;

            if (i < gd.bps.Count - 1) bps += ";";
        }

        string headers =
            ((int)gd.bike).ToString()
            + "_"
            + gd.upg_speed.ToString()
            + "_"
            + gd.upg_handling.ToString()
            + "_"
            + gd.upg_brake.ToString()
            + "_"
            + gd.effectiveSpeed.ToString()
            + "_"
            + gd.randomSeed.ToString()
            + "_"
            + gd.finishTime.ToString();

        string file = GhostData.file + gd.randomSeed + ".txt";
        
        StreamWriter sw = null;
        if (!File.Exists(file))
            sw = File.CreateText(file);
        else
            sw = new StreamWriter(file,true);

        // Header first, then positions, matching the even/odd order Load expects.
        sw.WriteLine(headers);
        sw.WriteLine(bps);
        sw.Close();
    }

    public static void Save()
    {
        if (ghostDatas == null || ghostDatas.Count < 1) return;

        // Only the first entry's file is deleted, then every entry is appended to its own seed's
        // file, so this cleanly rewrites one file when the list holds a single seed, as Load
        // leaves it.
        string file = GhostData.file + ghostDatas[0].randomSeed + ".txt";


        File.Delete(file);
        foreach (GhostData gd in ghostDatas)
        {
            GhostData.SaveAppend(gd);
        }
    }

    // Do once, then stop.
    public static void Resave()
    {
        foreach (int seed in GameLogic.MULTIPLAYER_RANDOM_SEEDS)
        {
            // Reading and rewriting each seed file re-encodes its positions in SaveAppend's
            // one-decimal format.
            GhostData.Load(seed);
            GhostData.Save();
        }
    }

    public static void CheckForMaxGhostDatas()
    {
        if (ghostDatas == null || ghostDatas.Count < 1) return;

        int currentSeed = ghostDatas[0].randomSeed;

        var ghostsForSeed = new List<GhostData>();
        for(int i = 0; i < ghostDatas.Count; i++)
        {
            if (ghostDatas[i].randomSeed == currentSeed)
                ghostsForSeed.Add(ghostDatas[i]);
        }

        if (ghostsForSeed.Count <= GameLogic.MULTIPLAYER_MAX_GHOSTS_PER_SEED) return;

        ghostDatas.RemoveAll(gd => ghostsForSeed.Contains(gd));
        // Sorts by finish time, slowest first.
        ghostsForSeed.Sort((gd1, gd2) => gd1.finishTime > gd2.finishTime ? -1: 1);

        // Keep only the 25 ghostdatas on each side of the stored average finish time.
        float oldAverage = PlayerPrefs.GetFloat("MULTIPLAYER_AVERAGE_" + currentSeed, 0);
        int _indexOfAverage = 0;

        // Stops at the first ghost faster than the stored average; if none is faster, the index
        // ends at the count.
        for (_indexOfAverage = 0; _indexOfAverage < ghostsForSeed.Count; _indexOfAverage++)
        {
            if (oldAverage > ghostsForSeed[_indexOfAverage].finishTime)
            {
                break;
            }
        }

        int _ghostsPerSide = 25;
        // Worked example: with 80 ghosts and the average at index 40, begin is 15 and end is 65;
        // the loops below drop the first 15, then everything from position 50 on, leaving 50
        // ghosts.
        int _beginIndex = Mathf.Max(0, _indexOfAverage - _ghostsPerSide);
        int _endIndex = Mathf.Min(ghostsForSeed.Count, _indexOfAverage + _ghostsPerSide);

        for (int i = 0; i < _beginIndex; i++)
        {
            ghostsForSeed.RemoveAt(0);
        }
        // j holds the count after the front removals, so this removes count minus (end - begin)
        // items, each time at the first position past the kept range.
        for (int i = _endIndex - _beginIndex, j = ghostsForSeed.Count; i < j; i++)
        {
            ghostsForSeed.RemoveAt(_endIndex - _beginIndex);
        }

        // The trimmed ghosts go back after the other seeds' ghosts, and the file is then
        // rewritten.
        ghostDatas.AddRange(ghostsForSeed);
        GhostData.Save();
    }
}
