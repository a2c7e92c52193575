/*
 * These tests check that the two new breeds come out of game start with the expected templates,
 * breed parameters, relationships, AI modules, mass and registrations. They also check that a
 * vanilla breed is built unchanged. Stance reads relationships from the static world, and each
 * test builds one lizard in a new Scene to check its state and AI.
 */
using Fisobs.Creatures;
using Fisobs.Sandbox;
using fanged;
using Xunit;
using Rel = CreatureTemplate.Relationship.Type;

namespace tests;

[Collection(nameof(Game))]
public class BreedTests
{
    /// <summary>
    /// Gives from's relationship toward to as a (type, intensity) tuple, so a single assert checks
    /// both values.
    /// </summary>
    private static (Rel type, float intensity) Stance(CreatureTemplate.Type from, CreatureTemplate.Type to)
    {
        var relationship = StaticWorld.GetCreatureTemplate(from).relationships[to];
        return (relationship.type, relationship.intensity);
    }

    [Fact]
    public void Fanged_lizard_is_built_from_its_breed_template_with_its_relationships_and_unlock()
    {
        var template = StaticWorld.GetCreatureTemplate(CreatureTemplateType.Fanged);
        var breed = (LizardBreedParams)template.breedParameters;
        Assert.Equal(("Fanged Lizard", CreatureTemplateType.Fanged, 4f, 2), (template.name, breed.template, breed.baseSpeed, template.meatPoints));
        // Row 0 of the electric column is expected to hold -3 for the fanged, against 10 for the
        // great fanged below.
        Assert.Equal(-3f, template.damageRestistances[Creature.DamageType.Electric.Index, 0]);
        // Horizontal speed on terrain index 2 is expected to be 1.1.
        Assert.Equal(1.1f, breed.terrainSpeeds[2].horizontal);

        // The first type is the one holding the stance. The fanged treats the great fanged as
        // pack, and a green lizard eats the fanged.
        Assert.Equal((Rel.Pack, 0.9f), Stance(CreatureTemplateType.Fanged, CreatureTemplateType.Greatfanged));
        Assert.Equal((Rel.Eats, 0.61f), Stance(CreatureTemplateType.Fanged, CreatureTemplate.Type.LanternMouse));
        Assert.Equal((Rel.Eats, 0.28f), Stance(CreatureTemplate.Type.GreenLizard, CreatureTemplateType.Fanged));
        Assert.Equal((Rel.Ignores, 0f), Stance(CreatureTemplate.Type.GarbageWorm, CreatureTemplateType.Fanged));

        var lizard = new Scene().Lizard(CreatureTemplateType.Fanged, 3);
        Assert.IsType<LizardState>(lizard.abstractCreature.state);
        // The fanged gets a yellow AI for pack behaviour but no red-spit AI. The great fanged has
        // both, and the spit tests use its redSpitAI.
        Assert.NotNull(lizard.AI.yellowAI);
        Assert.Null(lizard.AI.redSpitAI);
        // TotalMass is compared to 4 decimal places: 1.2 for the fanged and 4.2 for the great
        // fanged.
        Assert.Equal(1.2f, lizard.TotalMass, 4);

        Assert.Contains(SandboxUnlockID.Fanged, MultiplayerUnlocks.CreatureUnlockList);
        Assert.Equal(3, KillScore.Registered[SandboxUnlockID.Fanged].Value);
        // World files name the fanged "fanged lizard" and the great fanged "gfl". Both are
        // expected to parse to the new types.
        Assert.Equal(CreatureTemplateType.Fanged, WorldLoader.CreatureTypeFromString("fanged lizard"));
        Assert.True(CritobRegistry.TryGet(CreatureTemplateType.Fanged, out var critob));
        Assert.Equal("Fl", critob.DevtoolsMapName(lizard.abstractCreature));
        // In arena the fanged falls back to the yellow lizard, and the great fanged falls back to
        // the fanged.
        Assert.Equal(CreatureTemplate.Type.YellowLizard, critob.ArenaFallback());
    }

    [Fact]
    public void Great_fanged_lizard_is_built_from_its_breed_template_with_its_relationships_and_unlock()
    {
        var template = StaticWorld.GetCreatureTemplate(CreatureTemplateType.Greatfanged);
        var breed = (LizardBreedParams)template.breedParameters;
        // The throw action is "Call" here, while the pink lizard's below stays "Grab".
        Assert.Equal(("Great Fanged Lizard", CreatureTemplateType.Greatfanged, 3.4f, 6, "Call"), (template.name, breed.template, breed.baseSpeed, template.meatPoints, template.throwAction));
        Assert.Equal(10f, template.damageRestistances[Creature.DamageType.Electric.Index, 0]);
        // The great fanged is expected to reuse the yellow lizard's template as its pre-baked
        // pathing ancestor.
        Assert.Same(StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.YellowLizard), template.preBakedPathingAncestor);

        Assert.Equal((Rel.Eats, 0.4f), Stance(CreatureTemplateType.Greatfanged, CreatureTemplate.Type.BlackLizard));
        Assert.Equal((Rel.Attacks, 0.06f), Stance(CreatureTemplateType.Greatfanged, CreatureTemplate.Type.Snail));
        Assert.Equal((Rel.Afraid, 0.6f), Stance(CreatureTemplate.Type.CicadaA, CreatureTemplateType.Greatfanged));

        var lizard = new Scene().Lizard(CreatureTemplateType.Greatfanged, 3);
        Assert.IsType<LizardState>(lizard.abstractCreature.state);
        Assert.NotNull(lizard.AI.yellowAI);
        Assert.NotNull(lizard.AI.redSpitAI);
        Assert.Equal(4.2f, lizard.TotalMass, 4);

        Assert.Contains(SandboxUnlockID.Greatfanged, MultiplayerUnlocks.CreatureUnlockList);
        Assert.Equal(6, KillScore.Registered[SandboxUnlockID.Greatfanged].Value);
        Assert.Equal(CreatureTemplateType.Greatfanged, WorldLoader.CreatureTypeFromString("gfl"));
        Assert.True(CritobRegistry.TryGet(CreatureTemplateType.Greatfanged, out var critob));
        Assert.Equal("Gfl", critob.DevtoolsMapName(lizard.abstractCreature));
        Assert.Equal(CreatureTemplateType.Fanged, critob.ArenaFallback());
    }

    [Fact]
    public void Other_breeds_are_built_unchanged()
    {
        var pink = StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.PinkLizard);
        Assert.Equal(("PinkLizard", CreatureTemplate.Type.PinkLizard, "Grab"), (pink.name, pink.type, pink.throwAction));
        // A pink lizard gets no yellow AI, so the pack module is added only for these breeds.
        Assert.Null(new Scene().Lizard(CreatureTemplate.Type.PinkLizard, 3).AI.yellowAI);
    }
}
