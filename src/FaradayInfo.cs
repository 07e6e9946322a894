/*
 * Serializable photo and wall text pair, displayed by WallPhoto.ShowInfo.
 */
using UnityEngine;

[System.Serializable]
public class FaradayInfo
{
    public Texture photo;
    public string wallData;
}
