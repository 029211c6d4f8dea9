/*
 * Plain holder for a friend's name, id, photo texture and url; the constructor sets all but url.
 */
using UnityEngine;

public class SocialFriend 
{
    public SocialFriend() { }
    public SocialFriend(string name, string id, Texture2D photo)
    {
        this.name = name;
        this.id = id;
        this.photo = photo;
    }

    public string name { get; set; }
    public string id { get; set; }
    public Texture2D photo { get; set; }
    public string url { get; set; }
}
