/*
 * Defines the great fanged lizard for Fisobs: its icon, costs, sandbox unlock, world-file aliases,
 * devtools display, a template bred from the base lizard template, and its relationships with
 * other creatures. Realized instances use the game's own Lizard, LizardAI and LizardState, so this
 * breed differs only through its template and relationships. Constructing it also applies
 * FangedHooks, and its arena fallback is the smaller fanged lizard.
 */
using System;
using System.Collections.Generic;
using DevInterface;
using Fisobs.Core;
using Fisobs.Creatures;
using Fisobs.Sandbox;
using MoreSlugcats;
using UnityEngine;

namespace fanged;

sealed class GreatFangedCritob : Critob
{
  public static readonly CreatureTemplate.Type Greatfanged = new("Greatfanged", true);

  /// <summary>
  /// Constructed in the plugin's OnEnable; along with the icon, costs and unlock, it applies
  /// FangedHooks as a side effect.
  /// </summary>
  internal GreatFangedCritob() : base(CreatureTemplateType.Greatfanged)
  {
    // Icon.
    Icon = new SimpleIcon("Kill_GreatFanged_Lizard", new Color(0f, 0.8f, 0.2f, 1f));

    // Parameters.
    LoadedPerformanceCost = 50;
    SandboxPerformanceCost = new SandboxPerformanceCost(0.5f, 0.5f);

    // Register as unlockable.
    RegisterUnlock(KillScore.Configurable(6), SandboxUnlockID.Greatfanged);
    // Ties the hooks to registering this creature; FangedPlugin.OnDisable disposes them again.
    FangedHooks.Apply();
  }

  /// <summary>
  /// Gives the same 6 points as the configurable sandbox kill score above.
  /// </summary>
  public override int ExpeditionScore() => 6;
  public override Color DevtoolsMapColor(AbstractCreature acrit) => Color.white;
  /// <summary>
  /// Labels the creature "Gfl" in white on the devtools map.
  /// </summary>
  public override string DevtoolsMapName(AbstractCreature acrit) => "Gfl";
  /// <summary>
  /// Lists several casings and abbreviations, so any of these spellings names this creature in
  /// world files.
  /// </summary>
  public override IEnumerable<string> WorldFileAliases() => [ "Greatfanged", "gfl", "Gfl", "great fanged lizard", "Great Fanged Lizard" ];
  public override IEnumerable<RoomAttractivenessPanel.Category> DevtoolsRoomAttraction() => new[] { RoomAttractivenessPanel.Category.Lizards, RoomAttractivenessPanel.Category.LikesInside };
  /// <summary>
  /// Copies stats from the vanilla LizardTemplate through the game's breed routine, passing null
  /// for the last three arguments.
  /// </summary>
  public override CreatureTemplate CreateTemplate() => LizardBreeds.BreedTemplate(CreatureTemplateType.Greatfanged, StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.LizardTemplate), null, null, null);

  public override void EstablishRelationships()
  {
    // Each call sets how this lizard treats another type, or how that type treats it, with an
    // intensity; the values used here run from 0.05 to 1.0.
    Relationships s = new(CreatureTemplateType.Greatfanged);
    // Ignore
    s.Ignores(CreatureTemplate.Type.Fly);
    s.Ignores(CreatureTemplate.Type.Leech);
    s.Ignores(CreatureTemplate.Type.SeaLeech);
    s.Ignores(CreatureTemplate.Type.Deer);
    s.Ignores(CreatureTemplate.Type.GarbageWorm);
    s.Ignores(CreatureTemplate.Type.VultureGrub);

    // Totally Sadistic
    s.Attacks(CreatureTemplate.Type.Snail, 0.06f);

    // Food Preferences
    s.Eats(CreatureTemplate.Type.JetFish, 0.05f);
    s.Eats(CreatureTemplate.Type.Hazer, 0.05f);
    s.Eats(CreatureTemplate.Type.TubeWorm, 0.1f);
    s.Eats(CreatureTemplate.Type.SmallNeedleWorm, 0.15f);
    s.Eats(CreatureTemplate.Type.EggBug, 0.18f);
    s.Eats(CreatureTemplate.Type.LanternMouse, 0.25f);
    s.Eats(CreatureTemplate.Type.SmallCentipede, 0.28f);
    s.Eats(CreatureTemplate.Type.DropBug, 0.30f);
    s.Eats(CreatureTemplate.Type.BigNeedleWorm, 0.30f);
    // Fears and rivalries sit among the food entries, which run in roughly ascending intensity.
    s.Fears(CreatureTemplate.Type.PoleMimic, 0.3f);
    s.Rivals(CreatureTemplate.Type.LizardTemplate, 0.3f);
    s.Eats(CreatureTemplate.Type.CicadaA, 0.5f);
    s.Eats(CreatureTemplate.Type.CicadaB, 0.5f);
    // Slugcat gets a dynamic relationship instead of a fixed eat or fear entry.
    s.HasDynamicRelationship(CreatureTemplate.Type.Slugcat, 0.6f);
    s.Eats(CreatureTemplate.Type.BigSpider, 0.7f);
    s.Fears(CreatureTemplate.Type.TentaclePlant, 0.8f);
    s.Eats(CreatureTemplate.Type.Centiwing, 0.8f);
    s.Eats(CreatureTemplate.Type.Centipede, 0.8f);
    s.Attacks(CreatureTemplate.Type.Vulture, 0.8f);
    s.Eats(CreatureTemplate.Type.Scavenger, 0.85f);
    s.Fears(MoreSlugcatsEnums.CreatureTemplateType.AquaCenti, 0.88f);
    s.Fears(CreatureTemplate.Type.BigEel, 1.0f);
    s.Fears(CreatureTemplate.Type.DaddyLongLegs, 1.0f);
    s.Fears(CreatureTemplate.Type.RedCentipede, 0.9f);
    s.Fears(CreatureTemplate.Type.KingVulture, 1.0f);
    s.Fears(CreatureTemplate.Type.MirosBird, 1.0f);

    //Pack behavior mess, Gfl arent packies, but might as well
    s.IsInPack(Type, 0.2f);
    s.IsInPack(CreatureTemplateType.Fanged, 0.5f);
    
    s.Rivals(CreatureTemplate.Type.GreenLizard, 0.7f);
    s.Rivals(CreatureTemplate.Type.BlackLizard, 0.5f);
    
    //Ungodly cannibalism mess, Gfl should be a super predator.
    s.Eats(CreatureTemplate.Type.BlueLizard, 0.12f);
    s.Eats(CreatureTemplate.Type.YellowLizard, 0.48f);
    s.Eats(CreatureTemplate.Type.BlackLizard, 0.40f);
    s.Eats(MoreSlugcatsEnums.CreatureTemplateType.ZoopLizard, 0.12f);
    s.Eats(CreatureTemplate.Type.SpitterSpider, 0.76f);
    // From here the direction is reversed: EatenBy and FearedBy set how the named creature treats
    // this lizard. BigSpider, Centipede and Centiwing are mutual, since this lizard also eats them
    // above.
    s.EatenBy(CreatureTemplate.Type.BigSpider, 0.20f);
    s.EatenBy(CreatureTemplate.Type.KingVulture, 0.54f);
    s.FearedBy(CreatureTemplate.Type.EggBug, 0.30f);
    s.FearedBy(CreatureTemplate.Type.CicadaA, 0.60f);
    s.FearedBy(CreatureTemplate.Type.CicadaB, 0.60f);
    s.FearedBy(CreatureTemplate.Type.JetFish, 0.10f);
    s.EatenBy(CreatureTemplate.Type.Centipede, 0.8f);
    s.EatenBy(CreatureTemplate.Type.Centiwing, 0.4f);
    s.FearedBy(CreatureTemplate.Type.Scavenger, 0.7f);
    s.FearedBy(CreatureTemplate.Type.VultureGrub, 1.0f);
  }

  /// <summary>
  /// Realized AI, body and state are the vanilla lizard classes, built from the abstract creature
  /// and its world.
  /// </summary>
  public override ArtificialIntelligence CreateRealizedAI(AbstractCreature acrit) => new LizardAI(acrit, acrit.world);
  public override Creature CreateRealizedCreature(AbstractCreature acrit) => new Lizard(acrit, acrit.world);
  public override CreatureState CreateState(AbstractCreature acrit) => new LizardState(acrit);
  /// <summary>
  /// Nothing to load here; the plugin's mods-init hook loads the atlas.
  /// </summary>
  public override void LoadResources(RainWorld rainWorld) { }
  /// <summary>
  /// Arena play falls back to the smaller fanged lizard type.
  /// </summary>
  public override CreatureTemplate.Type ArenaFallback() => CreatureTemplateType.Fanged;
}
