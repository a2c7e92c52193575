// Stand-in for the game's world: the game and its mods, abstract creatures, rooms, unlocks, and the enums they use.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RWCustom;
using UnityEngine;

public class RainWorld
{
    public Options options = new();

    public RainWorld()
    {
        Custom.rainWorld = this;
    }

    public void OnModsInit() => On.RainWorld.OnModsInitHooks.Invoke(this);

    public void UnloadResources() => On.RainWorld.UnloadResourcesHooks.Invoke(this);

    public void OnModsDisabled(ModManager.Mod[] newlyDisabledMods) => On.RainWorld.OnModsDisabledHooks.Invoke(this, newlyDisabledMods);

    // The game's own parts of these steps load and unload nothing in the stand-in.
    private void orig_OnModsInit()
    {
    }

    private void orig_UnloadResources()
    {
    }

    private void orig_OnModsDisabled(ModManager.Mod[] newlyDisabledMods)
    {
    }
}

public class Options
{
    public bool friendlyLizards;
}

public static class ModManager
{
    public static bool CoopAvailable;

    /// <summary>Reads a mod's id from the modinfo.json in its folder.</summary>
    public static Mod LoadModFromJson(string modpath) => new() { id = (string)JObject.Parse(File.ReadAllText(Path.Combine(modpath, "modinfo.json")))["id"] };

    public class Mod
    {
        public string id;
    }
}

public class RainWorldGame
{
    public SoundLoader soundLoader = new();
    public List<AbstractCreature> NonPermaDeadPlayers = new();
}

public class SoundLoader
{
    /// <summary>Whether each sound, by SoundID.Index, is loaded: all of them, until told otherwise.</summary>
    public bool[] workingTriggers = Enumerable.Repeat(true, ExtEnum<SoundID>.values.Count).ToArray();
}

public class World
{
    public RainWorldGame game;

    public World(RainWorldGame game)
    {
        this.game = game;
    }
}

public static class WorldLoader
{
    /// <summary>The creature type that a world file names, null when there is none.</summary>
    public static CreatureTemplate.Type CreatureTypeFromString(string s) => On.WorldLoader.CreatureTypeFromStringHooks.Invoke(s);

    private static CreatureTemplate.Type orig_CreatureTypeFromString(string s)
    {
        var type = new CreatureTemplate.Type(s, false);
        return type.Index == -1 ? null : type;
    }
}

public static class MultiplayerUnlocks
{
    public static List<SandboxUnlockID> CreatureUnlockList = new();

    public class SandboxUnlockID : ExtEnum<SandboxUnlockID>
    {
        public SandboxUnlockID(string value, bool register = false) : base(value, register)
        {
        }
    }
}

public record struct WorldCoordinate(int room, int x, int y, int abstractNode);

public class AbstractRoom
{
    public List<AbstractCreature> creatures = new();
    public Room realizedRoom;

    public void AddEntity(AbstractCreature creature)
    {
        creatures.Add(creature);
        creature.Room = this;
    }
}

public class Room
{
    public AbstractRoom abstractRoom;
    public Tile[,] Tiles;
    public List<UpdatableAndDeletable> updateList = new();
    /// <summary>What PlaySound was given, in order.</summary>
    public List<SoundID> playedSounds = new();

    public Room(AbstractRoom abstractRoom, int width, int height)
    {
        this.abstractRoom = abstractRoom;
        abstractRoom.realizedRoom = this;
        Tiles = new Tile[width, height];
        for (int x = 0; x < width; x++)
            for (int y = 0; y < height; y++)
                Tiles[x, y] = new Tile();
    }

    public Tile GetTile(WorldCoordinate pos) => Tiles[pos.x, pos.y];

    public IntVector2 GetTilePosition(Vector2 pos) => new((int)(pos.x / 20f), (int)(pos.y / 20f));

    public Vector2 MiddleOfTile(IntVector2 pos) => new(pos.x * 20f + 10f, pos.y * 20f + 10f);

    public void AddObject(UpdatableAndDeletable obj)
    {
        updateList.Add(obj);
        obj.room = this;
    }

    /// <summary>
    /// Nothing is heard in this stub: both overloads only record the id and ignore position, volume
    /// and pitch. The game plays the sound in the room.
    /// </summary>
    public void PlaySound(SoundID soundId, Vector2 pos) => playedSounds.Add(soundId);

    public void PlaySound(SoundID soundId, Vector2 pos, float vol, float pitch) => playedSounds.Add(soundId);

    /// <summary>One tick: every object in the room updates once.</summary>
    public void Update()
    {
        foreach (var obj in updateList.ToArray())
            obj.Update(false);
    }

    public class Tile
    {
        public bool horizontalBeam, verticalBeam;

        public bool AnyBeam => horizontalBeam || verticalBeam;
    }
}

public class AbstractCreature
{
    public World world;
    public CreatureTemplate creatureTemplate;
    public WorldCoordinate pos;
    public AbstractRoom Room;
    public CreatureState state;
    public Creature realizedCreature;
    public AbstractCreatureAI abstractAI;

    public AbstractCreature(World world, CreatureTemplate creatureTemplate, WorldCoordinate pos) => On.AbstractCreature.ctorHooks.Invoke(this, world, creatureTemplate, pos);

    private void orig_ctor(World world, CreatureTemplate creatureTemplate, WorldCoordinate pos)
    {
        this.world = world;
        this.creatureTemplate = creatureTemplate;
        this.pos = pos;
        state = creatureTemplate.breedParameters is LizardBreedParams ? new LizardState(this) : new CreatureState(this);
        if (creatureTemplate.AI)
            abstractAI = new AbstractCreatureAI(world, this);
    }

    public void Realize() => On.AbstractCreature.RealizeHooks.Invoke(this);

    private void orig_Realize()
    {
        var type = creatureTemplate.type;
        realizedCreature = creatureTemplate.breedParameters is LizardBreedParams ? new Lizard(this, world)
            : type == CreatureTemplate.Type.Slugcat ? new Player(this, world)
            : type == CreatureTemplate.Type.BigSpider ? new BigSpider(this, world)
            : type == CreatureTemplate.Type.DropBug ? new DropBug(this, world)
            : type == CreatureTemplate.Type.Vulture ? new Vulture(this, world)
            : type == CreatureTemplate.Type.Centipede ? new Centipede(this, world)
            : new Creature(this, world);
        InitiateAI();
    }

    public void InitiateAI() => On.AbstractCreature.InitiateAIHooks.Invoke(this);

    private void orig_InitiateAI()
    {
        if (abstractAI != null && realizedCreature is Lizard)
            new LizardAI(this, world);
    }

    /// <summary>Realizes the creature into the room it was added to.</summary>
    public void RealizeInRoom()
    {
        Realize();
        Room.realizedRoom.AddObject(realizedCreature);
    }
}

public class AbstractCreatureAI
{
    public ArtificialIntelligence RealAI;

    /// <summary>
    /// This stub ignores both arguments. The game's constructor keeps them as the AI's world and
    /// parent creature.
    /// </summary>
    public AbstractCreatureAI(World world, AbstractCreature parent)
    {
    }
}

public class OverseerAbstractAI : AbstractCreatureAI
{
    public OverseerAbstractAI(World world, AbstractCreature parent) : base(world, parent)
    {
    }

    public float HowInterestingIsCreature(AbstractCreature testCrit) => On.OverseerAbstractAI.HowInterestingIsCreatureHooks.Invoke(this, testCrit);

    private float orig_HowInterestingIsCreature(AbstractCreature testCrit)
    {
        if (testCrit.creatureTemplate.type == CreatureTemplate.Type.YellowLizard || testCrit.creatureTemplate.type == CreatureTemplate.Type.Slugcat)
            return 1f;
        return 0.1f;
    }
}

public class CreatureState
{
    public CreatureState(AbstractCreature creature)
    {
    }
}

public class LizardState : CreatureState
{
    public LizardState(AbstractCreature creature) : base(creature)
    {
    }
}

namespace MoreSlugcats
{
    public static class MoreSlugcatsEnums
    {
        public static class CreatureTemplateType
        {
            public static readonly CreatureTemplate.Type AquaCenti = new("AquaCenti", true);
            public static readonly CreatureTemplate.Type ZoopLizard = new("ZoopLizard", true);
        }
    }
}

namespace DevInterface
{
    public class RoomAttractivenessPanel
    {
        /// <summary>
        /// Holds only two of the game's attractiveness categories.
        /// </summary>
        public enum Category
        {
            Lizards,
            LikesInside,
        }
    }
}
