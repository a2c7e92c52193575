// Stand-in for the game's lizard graphics, limbs and gills, drawn through sprite leasers; there is no renderer.
using UnityEngine;

public interface IDrawable
{
    void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam);
}

public class RoomCamera
{
    public class SpriteLeaser
    {
        public FSprite[] sprites;

        public SpriteLeaser(IDrawable obj, RoomCamera rCam)
        {
            obj.InitiateSprites(this, rCam);
        }
    }
}

public struct RoomPalette
{
    public Color blackColor, shortCutSymbol;
}

public class GraphicsModule
{
}

public class GenericBodyPart
{
    public Vector2 pos, lastPos;
}

public class LizardGraphics : GraphicsModule, IDrawable
{
    public Lizard lizard;
    public LizardLimb[] limbs;
    public LizardCosmetics.AxolotlGills gills;
    public GenericBodyPart head = new();
    public Vector2[,] drawPositions;
    public float headDepthRotation, lastHeadDepthRotation;
    public Color effectColor;

    public LizardGraphics(PhysicalObject ow) => On.LizardGraphics.ctorHooks.Invoke(this, ow);

    /// <summary>Four limbs, two on the head's chunk and two on the tail's, and a set of gills after the head sprites.</summary>
    private void orig_ctor(PhysicalObject ow)
    {
        lizard = (Lizard)ow;
        effectColor = lizard.lizardParams.standardColor;
        head.pos = head.lastPos = lizard.bodyChunks[0].pos;
        drawPositions = new Vector2[lizard.bodyChunks.Length, 2];
        limbs = new LizardLimb[4];
        for (int i = 0; i < limbs.Length; i++)
            limbs[i] = new LizardLimb(this, lizard.bodyChunks[i < 2 ? 0 : 2], i, 2.5f, 0.7f, 0.99f, lizard.lizardParams.limbSpeed, lizard.lizardParams.limbQuickness, i % 2 == 1 ? limbs[i - 1] : null);
        gills = new LizardCosmetics.AxolotlGills(this, SpriteHeadStart + 5);
    }

    /// <summary>The body sprite comes first; the five head sprites (jaw, lower and upper teeth, head, eyes) follow it.</summary>
    public int SpriteHeadStart => 1;

    /// <summary>
    /// Always black here, whereas the game works the head colour out from the lizard's state and
    /// its effect colour.
    /// </summary>
    public Color HeadColor(float timeStacker) => Color.black;

    public void InitiateSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam)
    {
        sLeaser.sprites = new FSprite[gills.startSprite + gills.numberOfSprites];
        for (int i = 0; i < sLeaser.sprites.Length; i++)
            sLeaser.sprites[i] = new FSprite("Futile_White");
    }

    public void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => On.LizardGraphics.DrawSpritesHooks.Invoke(this, sLeaser, rCam, timeStacker, camPos);

    private void orig_DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
    {
        sLeaser.sprites[SpriteHeadStart + 3].color = HeadColor(timeStacker);
        gills.DrawSprites(sLeaser, rCam, timeStacker, camPos);
    }
}

public class LizardLimb
{
    public SoundID grabSound, releaseSeound;

    public LizardLimb(GraphicsModule owner, BodyChunk connectionChunk, int num, float rad, float sfFric, float aFric, float huntSpeed, float quickness, LizardLimb otherLimbInPair)
        => On.LizardLimb.ctorHooks.Invoke(this, owner, connectionChunk, num, rad, sfFric, aFric, huntSpeed, quickness, otherLimbInPair);

    private void orig_ctor(GraphicsModule owner, BodyChunk connectionChunk, int num, float rad, float sfFric, float aFric, float huntSpeed, float quickness, LizardLimb otherLimbInPair)
    {
        // Every argument is ignored and the green breed's foot sounds are set for any lizard,
        // whereas in the game the foot sounds are chosen by the lizard's breed.
        grabSound = SoundID.Lizard_Green_Foot_Grab;
        releaseSeound = SoundID.Lizard_Green_Foot_Release;
    }
}

namespace LizardCosmetics
{
    public class AxolotlGills
    {
        public LizardGraphics lGraphics;
        public int startSprite, numberOfSprites;
        public Vector2[] scalesPositions = new Vector2[3];
        public bool colored = true;

        /// <summary>One sprite per gill, and a coloured layer over each when coloured.</summary>
        public AxolotlGills(LizardGraphics lGraphics, int startSprite)
        {
            this.lGraphics = lGraphics;
            this.startSprite = startSprite;
            numberOfSprites = colored ? scalesPositions.Length * 2 : scalesPositions.Length;
        }

        public void DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos) => On.LizardCosmetics.AxolotlGills.DrawSpritesHooks.Invoke(this, sLeaser, rCam, timeStacker, camPos);

        private void orig_DrawSprites(RoomCamera.SpriteLeaser sLeaser, RoomCamera rCam, float timeStacker, Vector2 camPos)
        {
            for (int j = startSprite; j < startSprite + scalesPositions.Length; j++)
            {
                sLeaser.sprites[j].color = lGraphics.HeadColor(timeStacker);
                if (colored)
                    sLeaser.sprites[j + scalesPositions.Length].color = lGraphics.effectColor;
            }
        }
    }
}
