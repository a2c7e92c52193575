/*
 * Describes a fanged lizard to the Fisobs framework so the game can spawn, display and score it.
 * The constructor sets the icon, performance costs and sandbox unlock. CreateTemplate derives the
 * creature template from the stock lizard template, and EstablishRelationships sets how this
 * lizard and other creatures regard each other. Realized instances reuse the game's own Lizard
 * body, LizardAI and LizardState. It reads CreatureTemplateType.Fanged,
 * CreatureTemplateType.Greatfanged and SandboxUnlockID.Fanged, so these must still be registered,
 * and not set to null by UnregisterValues, when it is built.
 */
using System.Collections.Generic;
using Fisobs.Core;
using Fisobs.Creatures;
using Fisobs.Sandbox;
using MoreSlugcats;
using UnityEngine;

namespace fanged;

internal sealed class FangedCritob : Critob
{
    public static readonly CreatureTemplate.Type Fanged = new("Fanged", true);

    internal FangedCritob() : base(CreatureTemplateType.Fanged)
    {
	    // The kill icon uses the named sprite tinted green-teal (RGB 0, 0.7, 0.4, fully opaque).
	    Icon = new SimpleIcon("Kill_Fanged_Lizard", new UnityEngine.Color(0f, 0.7f, 0.4f, 1f));
        LoadedPerformanceCost = 50f;
        SandboxPerformanceCost = new SandboxPerformanceCost(0.5f, 0.5f);
        // A kill scores 3 by default, and sandbox can change that; unlocking the creature is tied
        // to SandboxUnlockID.Fanged.
        RegisterUnlock(KillScore.Configurable(3), SandboxUnlockID.Fanged);
    }

    /// <summary>
    /// The expedition score matches the default kill score of 3.
    /// </summary>
    public override int ExpeditionScore() => 3;

    public override Color DevtoolsMapColor(AbstractCreature acrit) => UnityEngine.Color.white;

    public override string DevtoolsMapName(AbstractCreature acrit) => "Fl";

    /// <summary>
    /// World files may name this creature with any of these spellings; "Fl" is also its label on
    /// the dev tools map.
    /// </summary>
    public override IEnumerable<string> WorldFileAliases() => new[] { "Fl", "fl", "fanged lizard", "Fanged Lizard" };

    public override IEnumerable<DevInterface.RoomAttractivenessPanel.Category> DevtoolsRoomAttraction() => new[]
    {
	    DevInterface.RoomAttractivenessPanel.Category.Lizards,
	    DevInterface.RoomAttractivenessPanel.Category.LikesInside,
    };
    
    public override CreatureTemplate CreateTemplate()
    {
        // Builds the template from the game's generic lizard template under the Fanged type,
        // passing null for the three trailing arguments.
        return LizardBreeds.BreedTemplate(
            CreatureTemplateType.Fanged,
            StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.LizardTemplate),
            null,
            null,
            null
        );
    }

    public override void EstablishRelationships()
    {
        // Each number is the strength of that attitude. Eats, Fears, Rivals and the like set this
        // lizard's attitude toward other creatures, while EatenBy, FearedBy and IgnoredBy set
        // other types' attitude toward it.
        var fanged = new Relationships(Type);
        fanged.Ignores(CreatureTemplate.Type.Fly);
        fanged.Ignores(CreatureTemplate.Type.Leech);
        fanged.Ignores(CreatureTemplate.Type.GarbageWorm);
        fanged.Fears(CreatureTemplate.Type.Snail, 0.08f);
        fanged.Eats(CreatureTemplate.Type.JetFish, 0.05f);
        fanged.Eats(CreatureTemplate.Type.VultureGrub, 0.1f);
        fanged.Eats(CreatureTemplate.Type.Hazer, 0.1f);
        fanged.Eats(CreatureTemplate.Type.TubeWorm, 0.1f);
        fanged.Eats(CreatureTemplate.Type.CicadaA, 0.12f);
        fanged.Eats(CreatureTemplate.Type.CicadaB, 0.12f);
        fanged.Eats(CreatureTemplate.Type.SmallNeedleWorm, 0.3f);
        fanged.Eats(CreatureTemplate.Type.EggBug, 0.2f);
        fanged.Eats(CreatureTemplate.Type.LanternMouse, 0.3f);
        fanged.Eats(CreatureTemplate.Type.SmallCentipede, 0.8f);
        fanged.Fears(CreatureTemplate.Type.DropBug, 0.7f);
        fanged.Eats(CreatureTemplate.Type.BigNeedleWorm, 0.15f);
        fanged.Fears(CreatureTemplate.Type.PoleMimic, 0.3f);
        fanged.Eats(CreatureTemplate.Type.LanternMouse, 0.61f);
        fanged.Eats(CreatureTemplate.Type.Scavenger, 0.85f);
        fanged.Fears(CreatureTemplate.Type.BigSpider, 0.77f);
        fanged.Fears(MoreSlugcatsEnums.CreatureTemplateType.AquaCenti, 0.85f);
        fanged.Fears(CreatureTemplate.Type.BigEel, 1f);
        fanged.Fears(CreatureTemplate.Type.DaddyLongLegs, 1f);
        fanged.Eats(CreatureTemplate.Type.Centipede, 0.8f);
        fanged.Eats(CreatureTemplate.Type.Centiwing, 0.4f);
        fanged.Fears(CreatureTemplate.Type.TentaclePlant, 0.8f);
        fanged.Fears(CreatureTemplate.Type.RedCentipede, 0.9f);
        fanged.Fears(CreatureTemplate.Type.KingVulture, 1f);
        fanged.Fears(CreatureTemplate.Type.MirosBird, 1f);
        
        fanged.IntimidatedBy(CreatureTemplate.Type.LizardTemplate, 0.2f);
        // Forms packs with its own kind and, more strongly, with Greatfanged lizards.
        fanged.IsInPack(Type, 0.7f);
        fanged.IsInPack(CreatureTemplateType.Greatfanged, 0.9f);
        fanged.Rivals(CreatureTemplate.Type.BlackLizard, 0.4f);
        fanged.Rivals(CreatureTemplate.Type.YellowLizard, 0.6f);
        fanged.Rivals(CreatureTemplate.Type.BlueLizard, 0.2f);
        fanged.Rivals(MoreSlugcatsEnums.CreatureTemplateType.ZoopLizard, 0.2f);
        fanged.EatenBy(CreatureTemplate.Type.GreenLizard, 0.28f);
        // Its stance toward slugcats is decided by the AI while the game runs, not fixed here.
        fanged.HasDynamicRelationship(CreatureTemplate.Type.Slugcat, 0.4f);
        fanged.EatenBy(CreatureTemplate.Type.BigSpider, 0.5f);
        fanged.FearedBy(CreatureTemplate.Type.EggBug, 0.25f);
        fanged.FearedBy(CreatureTemplate.Type.JetFish, 0.1f);
        fanged.EatenBy(CreatureTemplate.Type.RedCentipede, 0.4f);
        fanged.EatenBy(CreatureTemplate.Type.MirosBird, 0.5f);
        fanged.FearedBy(CreatureTemplate.Type.Scavenger, 0.5f);
        fanged.IgnoredBy(CreatureTemplate.Type.GarbageWorm);
        
    }

    /// <summary>
    /// Reuses the stock lizard AI, body and state, so its behaviour comes from the lizard code
    /// driven by this template.
    /// </summary>
    public override ArtificialIntelligence CreateRealizedAI(AbstractCreature acrit)
    {
        return new LizardAI(acrit, acrit.world);
    }

    public override Creature CreateRealizedCreature(AbstractCreature acrit)
    {
        return new Lizard(acrit, acrit.world);
    }

    public override CreatureState CreateState(AbstractCreature acrit)
    {
        return new LizardState(acrit);
    }
    
    /// <summary>
    /// There are no extra sprites or assets to load.
    /// </summary>
    public override void LoadResources(RainWorld rainWorld) { }
    
    /// <summary>
    /// A yellow lizard stands in for this creature wherever an arena cannot use it.
    /// </summary>
    public override CreatureTemplate.Type ArenaFallback() => CreatureTemplate.Type.YellowLizard;
}
