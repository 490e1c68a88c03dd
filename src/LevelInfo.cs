/*
 * Describes one machine: its icon, the level that unlocks it, and its scene.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelInfo
{
    public Texture Icon;

    public int levelToUnlock;

    public string sceneName;
}
