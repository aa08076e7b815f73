/*
 * Serializable leaderboard user record. IsMe is true only when name is exactly "Me", compared
 * case-sensitively, and GetInstance returns this same object rather than a copy.
 */
using System;
using UnityEngine;

[Serializable]
public class FBUserData
{
    public string id;
    public string name;
    public int rank;
    public int score;
    public string picUrl;
    public Texture2D profile_pic;

    public bool IsMe
    {
        get
        {
            return string.Equals(name, "Me");
        }
    }

    public FBUserData GetInstance()
    {
        return this;
    }
}
