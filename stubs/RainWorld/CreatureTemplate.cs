// Stand-in for the game's creature templates, the static world that holds them, and the lizard breeds.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MoreSlugcats;
using UnityEngine;

public class CreatureTemplate
{
    public Type type;
    public string name;
    public object breedParameters;
    public CreatureTemplate preBakedPathingAncestor;
    public int meatPoints;
    public bool AI, usesCreatureHoles, usesNPCTransportation, usesRegionTransportation, doPreBakedPathing, requireAImap;
    public float baseDamageResistance = 1f, baseStunResistance = 1f, visualRadius, waterVision, throughSurfaceVision, movementBasedVision;
    public float waterPathingResistance, dangerousToPlayer, interestInOtherAncestorsCatches, interestInOtherCreaturesCatches;
    public string throwAction;
    /// <summary>Indexed by Creature.DamageType.Index, then 0 for damage and 1 for stun.</summary>
    public float[,] damageRestistances = new float[ExtEnum<Creature.DamageType>.values.Count, 2];
    /// <summary>This creature's stance toward each other creature.</summary>
    public readonly Dictionary<Type, Relationship> relationships = new();

    public CreatureTemplate(Type type, string name)
    {
        this.type = type;
        this.name = name;
    }

    public class Type : ExtEnum<Type>
    {
        public static readonly Type LizardTemplate = new("LizardTemplate", true);
        public static readonly Type PinkLizard = new("PinkLizard", true);
        public static readonly Type GreenLizard = new("GreenLizard", true);
        public static readonly Type BlueLizard = new("BlueLizard", true);
        public static readonly Type YellowLizard = new("YellowLizard", true);
        public static readonly Type BlackLizard = new("BlackLizard", true);
        public static readonly Type Slugcat = new("Slugcat", true);
        public static readonly Type Overseer = new("Overseer", true);
        public static readonly Type Fly = new("Fly", true);
        public static readonly Type Leech = new("Leech", true);
        public static readonly Type SeaLeech = new("SeaLeech", true);
        public static readonly Type Deer = new("Deer", true);
        public static readonly Type GarbageWorm = new("GarbageWorm", true);
        public static readonly Type Snail = new("Snail", true);
        public static readonly Type JetFish = new("JetFish", true);
        public static readonly Type VultureGrub = new("VultureGrub", true);
        public static readonly Type Hazer = new("Hazer", true);
        public static readonly Type TubeWorm = new("TubeWorm", true);
        public static readonly Type CicadaA = new("CicadaA", true);
        public static readonly Type CicadaB = new("CicadaB", true);
        public static readonly Type SmallNeedleWorm = new("SmallNeedleWorm", true);
        public static readonly Type BigNeedleWorm = new("BigNeedleWorm", true);
        public static readonly Type EggBug = new("EggBug", true);
        public static readonly Type LanternMouse = new("LanternMouse", true);
        public static readonly Type SmallCentipede = new("SmallCentipede", true);
        public static readonly Type Centipede = new("Centipede", true);
        public static readonly Type Centiwing = new("Centiwing", true);
        public static readonly Type RedCentipede = new("RedCentipede", true);
        public static readonly Type DropBug = new("DropBug", true);
        public static readonly Type PoleMimic = new("PoleMimic", true);
        public static readonly Type TentaclePlant = new("TentaclePlant", true);
        public static readonly Type Scavenger = new("Scavenger", true);
        public static readonly Type BigSpider = new("BigSpider", true);
        public static readonly Type SpitterSpider = new("SpitterSpider", true);
        public static readonly Type BigEel = new("BigEel", true);
        public static readonly Type DaddyLongLegs = new("DaddyLongLegs", true);
        public static readonly Type Vulture = new("Vulture", true);
        public static readonly Type KingVulture = new("KingVulture", true);
        public static readonly Type MirosBird = new("MirosBird", true);

        public Type(string value, bool register = false) : base(value, register)
        {
        }
    }

    public struct Relationship
    {
        public Type type;
        public float intensity;

        public Relationship(Type type, float intensity)
        {
            this.type = type;
            this.intensity = intensity;
        }

        public class Type : ExtEnum<Type>
        {
            public static readonly Type Ignores = new("Ignores", true);
            public static readonly Type Eats = new("Eats", true);
            public static readonly Type Afraid = new("Afraid", true);
            public static readonly Type Attacks = new("Attacks", true);
            public static readonly Type AgressiveRival = new("AgressiveRival", true);
            public static readonly Type Uncomfortable = new("Uncomfortable", true);
            public static readonly Type StayOutOfWay = new("StayOutOfWay", true);
            public static readonly Type Pack = new("Pack", true);
            /// <summary>Decided as the game goes, by the creature's AI.</summary>
            public static readonly Type SocialDependent = new("SocialDependent", true);

            public Type(string value, bool register = false) : base(value, register)
            {
            }
        }
    }
}

public static class StaticWorld
{
    public static readonly Dictionary<CreatureTemplate.Type, CreatureTemplate> creatureTemplates = new();

    public static CreatureTemplate GetCreatureTemplate(CreatureTemplate.Type type) => creatureTemplates[type];

    public static void InitStaticWorld() => On.StaticWorld.InitStaticWorldHooks.Invoke();

    /// <summary>A template for each of the game's own creatures, the lizards built as breeds.</summary>
    private static void orig_InitStaticWorld()
    {
        creatureTemplates.Clear();
        var fields = BindingFlags.Public | BindingFlags.Static;
        foreach (var field in typeof(CreatureTemplate.Type).GetFields(fields).Concat(typeof(MoreSlugcatsEnums.CreatureTemplateType).GetFields(fields)))
        {
            var type = (CreatureTemplate.Type)field.GetValue(null);
            // These templates keep their field defaults and an empty relationships dictionary,
            // whereas the game's static world fills in each creature's stats and sets up the
            // relationships between creatures.
            creatureTemplates[type] = new CreatureTemplate(type, type.value);
        }
        var ancestor = GetCreatureTemplate(CreatureTemplate.Type.LizardTemplate);
        var breeds = new[] { CreatureTemplate.Type.PinkLizard, CreatureTemplate.Type.GreenLizard, CreatureTemplate.Type.BlueLizard, CreatureTemplate.Type.YellowLizard, CreatureTemplate.Type.BlackLizard, MoreSlugcatsEnums.CreatureTemplateType.ZoopLizard };
        foreach (var breed in breeds)
            creatureTemplates[breed] = LizardBreeds.BreedTemplate(breed, ancestor, null, null, null);
    }
}

public static class LizardBreeds
{
    public static CreatureTemplate BreedTemplate(CreatureTemplate.Type type, CreatureTemplate lizardAncestor, CreatureTemplate pinkTemplate, CreatureTemplate blueTemplate, CreatureTemplate greenTemplate)
        => On.LizardBreeds.BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplateHooks.Invoke(type, lizardAncestor, pinkTemplate, blueTemplate, greenTemplate);

    /// <summary>Every breed starts from the pink lizard's values.</summary>
    private static CreatureTemplate orig_BreedTemplate(CreatureTemplate.Type type, CreatureTemplate lizardAncestor, CreatureTemplate pinkTemplate, CreatureTemplate blueTemplate, CreatureTemplate greenTemplate)
    {
        // The ancestor and the three breed templates passed in are ignored, and relationships stay
        // empty, unlike the game, where a lizard breed is built on the lizard ancestor template
        // and each breed gets its own values.
        var template = new CreatureTemplate(type, type.value)
        {
            breedParameters = new LizardBreedParams(type),
            AI = true,
            meatPoints = 5,
            baseDamageResistance = 2.6f,
            visualRadius = 1500f,
            waterVision = 0.5f,
            throughSurfaceVision = 0.9f,
            waterPathingResistance = 3f,
            throwAction = "Grab",
        };
        template.damageRestistances[Creature.DamageType.Electric.Index, 0] = 2f;
        template.damageRestistances[Creature.DamageType.Water.Index, 0] = 10f;
        return template;
    }
}

public class LizardBreedParams
{
    public CreatureTemplate.Type template;
    public float baseSpeed = 4f, bodyMass = 3f, biteDominance = 0.3f, aggressionCurveExponent = 0.3f, danger = 0.3f;
    public Color standardColor = new(1f, 0f, 1f);
    /// <summary>Indexed by the kind of tile the lizard moves over.</summary>
    public SpeedMultiplier[] terrainSpeeds = Enumerable.Repeat(new SpeedMultiplier(1f, 1f, 1f, 1f), 6).ToArray();
    public int[] headGraphics = new int[5];
    public float biteInFront, biteHomingSpeed, biteChance, attemptBiteRadius, getFreeBiteChance, biteDamage, biteDamageChance, toughness, stunToughness;
    public float bodySizeFac, floorLeverage, maxMusclePower, wiggleSpeed, bodyStiffnes, swimSpeed, headShieldAngle, findLoungeDirection, loungeDistance;
    public float preLoungeCrouchMovement, loungeSpeed, loungeJumpyness, riskOfDoubleLoungeDelay, loungeTendensy, perfectVisionAngle, periferalVisionAngle;
    public float limbSize, limbThickness, stepLength, liftFeet, feetDown, noGripSpeed, limbSpeed, limbQuickness, legPairDisplacement, walkBob;
    public float tailStiffness, tailStiffnessDecline, tailLengthFactor, tailColorationStart, tailColorationExponent, headSize, neckStiffness;
    public float jawOpenAngle, jawOpenLowerJawFac, jawOpenMoveJawsApart, tamingDifficulty;
    public int biteDelay, regainFootingCounter, wiggleDelay, idleCounterSubtractWhenCloseToIdlePos, preLoungeCrouch, loungeMaximumFrames;
    public int loungePropulsionFrames, loungeDelay, postLoungeStun, limbGripDelay, tailSegments, framesBetweenLookFocusChange;
    public bool canExitLounge, canExitLoungeWarmUp, smoothenLegMovement;

    public LizardBreedParams(CreatureTemplate.Type template)
    {
        this.template = template;
    }

    public struct SpeedMultiplier
    {
        public float horizontal, up, down, speed;

        public SpeedMultiplier(float horizontal, float up, float down, float speed)
        {
            this.horizontal = horizontal;
            this.up = up;
            this.down = down;
            this.speed = speed;
        }
    }
}
