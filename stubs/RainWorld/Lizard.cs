// Stand-in for the game's lizard: its body, animations, bite and voice.
using RWCustom;
using UnityEngine;

public class Lizard : Creature
{
    public LizardAI AI;
    public LizardBreedParams lizardParams;
    public Animation animation;
    public LizardVoice voice;
    public int bubble, bodyWiggleCounter, LegsGripping;
    public float bubbleIntensity, JawOpen;

    public Lizard(AbstractCreature abstractCreature, World world) : base(abstractCreature, world) => On.Lizard.ctorHooks.Invoke(this, abstractCreature, world);

    /// <summary>Head, middle and tail in a row from the creature's tile, their masses adding up to the breed's body mass.</summary>
    private void orig_ctor(AbstractCreature abstractCreature, World world)
    {
        lizardParams = (LizardBreedParams)Template.breedParameters;
        var head = mainBodyChunk.pos;
        bodyChunks = new BodyChunk[3];
        for (int i = 0; i < bodyChunks.Length; i++)
            bodyChunks[i] = new BodyChunk(this, head - new Vector2(10f * i, 0f), 8f, lizardParams.bodyMass / 3f);
        bodyChunkConnections = new[] { new BodyChunkConnection(10f), new BodyChunkConnection(10f) };
        grasps = new Grasp[1];
        animation = Animation.Standard;
        voice = new LizardVoice(this);
    }

    /// <summary>Water is not simulated in the stand-in rooms.</summary>
    public float Submersion => 0f;

    public override void InitiateGraphicsModule() => graphicsModule ??= new LizardGraphics(this);

    public override void Update(bool eu)
    {
        base.Update(eu);
        if (!Consious)
            return;
        AI.Update();
        ActAnimation();
    }

    public void EnterAnimation(Animation newAnimation, bool forceAnimationChange) => On.Lizard.EnterAnimationHooks.Invoke(this, newAnimation, forceAnimationChange);

    private void orig_EnterAnimation(Animation newAnimation, bool forceAnimationChange)
    {
        if (abstractCreature.creatureTemplate.type == CreatureTemplate.Type.YellowLizard)
        {
            bubble = 5;
        }
        animation = newAnimation;
    }

    public void ActAnimation() => On.Lizard.ActAnimationHooks.Invoke(this);

    private void orig_ActAnimation()
    {
        if (animation == Animation.Spit)
        {
            room.AddObject(new LizardSpit(bodyChunks[0].pos, Custom.DirVec(bodyChunks[1].pos, bodyChunks[0].pos) * 20f, this));
        }
    }

    public void Bite(BodyChunk chunk) => On.Lizard.BiteHooks.Invoke(this, chunk);

    private void orig_Bite(BodyChunk chunk)
    {
        // Biting only closes the jaw in this stub. The game's bite also acts on the bitten chunk.
        JawOpen = 0f;
    }

    public class Animation : ExtEnum<Animation>
    {
        public static readonly Animation Standard = new("Standard", true);
        public static readonly Animation Spit = new("Spit", true);

        public Animation(string value, bool register = false) : base(value, register)
        {
        }
    }
}

public class LizardVoice
{
    public Lizard lizard;

    public LizardVoice(Lizard lizard)
    {
        this.lizard = lizard;
    }

    public SoundID GetMyVoiceTrigger() => On.LizardVoice.GetMyVoiceTriggerHooks.Invoke(this);

    /// <summary>
    /// Every lizard gets this one fixed sound in this stub. In the game, the voice depends on the
    /// lizard's breed.
    /// </summary>
    private SoundID orig_GetMyVoiceTrigger() => SoundID.Lizard_Voice_Pink_A;

    public void MakeSound(Emotion emotion)
    {
        var sound = GetMyVoiceTrigger();
        if (sound != SoundID.None)
            lizard.room.PlaySound(sound, lizard.mainBodyChunk.pos);
    }

    public class Emotion : ExtEnum<Emotion>
    {
        public static readonly Emotion BloodLust = new("BloodLust", true);

        public Emotion(string value, bool register = false) : base(value, register)
        {
        }
    }
}
