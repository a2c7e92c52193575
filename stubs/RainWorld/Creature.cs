// Stand-in for the game's objects and creatures in a room: bodies, grasps, stun, spit and the effects added to a room.
using System;
using System.Linq;
using RWCustom;
using UnityEngine;

public class UpdatableAndDeletable
{
    public Room room;

    public virtual void Update(bool eu)
    {
    }
}

public class PhysicalObject : UpdatableAndDeletable
{
    public BodyChunk[] bodyChunks;
    public BodyChunkConnection[] bodyChunkConnections;
    public GraphicsModule graphicsModule;

    public float TotalMass => bodyChunks.Sum(c => c.mass);

    public virtual void InitiateGraphicsModule()
    {
    }
}

public class BodyChunk
{
    public PhysicalObject owner;
    public Vector2 pos, vel;
    public float rad, mass;

    public BodyChunk(PhysicalObject owner, Vector2 pos, float rad, float mass)
    {
        this.owner = owner;
        this.pos = pos;
        this.rad = rad;
        this.mass = mass;
    }
}

public class BodyChunkConnection
{
    public float distance;

    public BodyChunkConnection(float distance)
    {
        this.distance = distance;
    }
}

public class Creature : PhysicalObject
{
    public Grasp[] grasps = new Grasp[2];
    public Player.InputPackage? inputWithDiagonals;
    public bool dead, safariControlled;
    public int stun;

    /// <summary>One body chunk in the middle of the creature's tile; bigger creatures lay out their own.</summary>
    public Creature(AbstractCreature abstractCreature, World world)
    {
        this.abstractCreature = abstractCreature;
        // Every creature subclass in this stub keeps just this one chunk, of radius 8 and mass
        // 0.5, unlike the game, where a slugcat, for one, has two body chunks.
        bodyChunks = new[] { new BodyChunk(this, new Vector2(abstractCreature.pos.x * 20f + 10f, abstractCreature.pos.y * 20f + 10f), 8f, 0.5f) };
    }

    public AbstractCreature abstractCreature { get; }

    public CreatureTemplate Template => abstractCreature.creatureTemplate;

    public BodyChunk mainBodyChunk => bodyChunks[0];

    public WorldCoordinate coord => abstractCreature.pos;

    public bool Stunned => stun > 0;

    public bool Consious => !dead && stun == 0;

    public void Stun(int st) => stun = Math.Max(stun, st);

    public void LoseAllGrasps()
    {
        for (int i = 0; i < grasps.Length; i++)
            grasps[i] = null;
    }

    public override void Update(bool eu)
    {
        if (stun > 0)
            stun--;
    }

    public class Grasp
    {
        public PhysicalObject grabbed;

        public Grasp(PhysicalObject grabbed)
        {
            this.grabbed = grabbed;
        }
    }

    public class DamageType : ExtEnum<DamageType>
    {
        public static readonly DamageType Bite = new("Bite", true);
        public static readonly DamageType Electric = new("Electric", true);
        public static readonly DamageType Water = new("Water", true);

        public DamageType(string value, bool register = false) : base(value, register)
        {
        }
    }
}

public class Player : Creature
{
    public Player(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
    }

    public struct InputPackage
    {
        public bool jmp, thrw;
    }
}

public class BigSpider : Creature
{
    public BigSpider(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
    }
}

public class DropBug : Creature
{
    public DropBug(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
    }
}

public class Vulture : Creature
{
    public Vulture(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
    }
}

public class Centipede : Creature
{
    public Centipede(AbstractCreature abstractCreature, World world) : base(abstractCreature, world)
    {
    }
}

public class Spear : PhysicalObject
{
}

public class VultureMask : PhysicalObject
{
    public bool King;
}

public class Spark : UpdatableAndDeletable
{
    /// <summary>
    /// All arguments are dropped and nothing is stored, unlike the game's spark, which keeps its
    /// position, velocity and colour and moves on each update.
    /// </summary>
    public Spark(Vector2 pos, Vector2 vel, Color color, LizardGraphics lizardGraphics, int standardLifeTime, int exceptionalLifeTime)
    {
    }
}

public class CreatureSpasmer : UpdatableAndDeletable
{
    public Creature crit;
    public bool allBody;
    public int duration;

    public CreatureSpasmer(Creature crit, bool allBody, int duration)
    {
        this.crit = crit;
        this.allBody = allBody;
        this.duration = duration;
    }
}

public class LizardSpit : UpdatableAndDeletable, IDrawable
{
    public Vector2 pos, vel;
    public Lizard lizard;
    public BodyChunk stickChunk;
    public int fallOff;
    public float massLeft;
    public Vector2[,] slime = new Vector2[3, 2];

    public LizardSpit(Vector2 pos, Vector2 vel, Lizard lizard)
    {
        this.pos = pos;
        this.vel = vel;
        this.lizard = lizard;
    }

    public int JaggedSprite => 0;

    public int SlimeSprite(int s) => 1 + s;

    public override void Update(bool eu) => On.LizardSpit.UpdateHooks.Invoke(this, eu);

    /// <summary>Flies until it reaches a creature's body chunk, then sticks to it until it falls off.</summary>
    private void orig_Update(bool eu)
    {
        if (stickChunk != null)
        {
            pos = stickChunk.pos;
            if (--fallOff <= 0)
                stickChunk = null;
            return;
        }
        pos += vel;
        vel.y -= 0.9f;
        foreach (var creature in room.updateList.OfType<Creature>().Where(c => c != lizard))
        {
            foreach (var chunk in creature.bodyChunks.Where(c => Custom.DistLess(pos, c.pos, c.rad + 10f)))
            {
                stickChunk = chunk;
                fallOff = 80;
                return;
            }
        }
    }

    public void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam)
    {
        sLeaser.sprites = new FSprite[1 + slime.GetLength(0)];
        for (int i = 0; i < sLeaser.sprites.Length; i++)
            sLeaser.sprites[i] = new FSprite("Futile_White");
    }

    public void ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette) => On.LizardSpit.ApplyPaletteHooks.Invoke(this, sLeaser, rCam, palette);

    private void orig_ApplyPalette(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, RoomPalette palette)
    {
        foreach (var sprite in sLeaser.sprites)
            sprite.color = palette.blackColor;
    }
}
