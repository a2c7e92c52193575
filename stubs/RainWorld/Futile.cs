// Stand-in for Futile, the game's sprite library: sprites, their elements, and atlases loaded by name from the mod's folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class Futile
{
    public static FAtlasManager atlasManager = new();
}

public class FAtlasElement
{
    public string name;

    public FAtlasElement(string name)
    {
        this.name = name;
    }
}

public class FSprite
{
    public FAtlasElement element;
    public Color color = Color.white;

    public FSprite(string elementName)
    {
        element = Futile.atlasManager.GetElementWithName(elementName);
    }
}

public class FAtlasManager
{
    /// <summary>The elements of each loaded atlas, by atlas name; Futile's own white element is always there.</summary>
    private readonly Dictionary<string, FAtlasElement[]> atlases = new() { ["Futile"] = new[] { new FAtlasElement("Futile_White") } };

    public bool DoesContainAtlas(string name) => atlases.ContainsKey(name);

    /// <summary>Reads the atlas's JSON descriptor (path + ".txt") from the mod's folder; the atlas takes the file's name.</summary>
    public void LoadAtlas(string atlasPath)
    {
        var descriptor = JObject.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, atlasPath + ".txt")));
        atlases[Path.GetFileName(atlasPath)] = ((JObject)descriptor["frames"]).Properties().Select(frame => new FAtlasElement(frame.Name.Replace(".png", ""))).ToArray();
    }

    public void UnloadAtlas(string name) => atlases.Remove(name);

    public FAtlasElement GetElementWithName(string elementName) =>
        atlases.Values.SelectMany(elements => elements).FirstOrDefault(e => e.name == elementName) ?? throw new Exception("Couldn't find element named '" + elementName + "'");
}
