/*
 * Checks the relationship type and intensity that fanged and great fanged lizards assign to other
 * creatures. Each test places creatures in a Scene, forces visual contact, and reads the lizard
 * AI's relationship tracker through Stance. Stunned wraps a target inline so a stunned case can
 * sit next to an active one. The optional communicating count is written into the lizard's
 * yellowAI before each read. A last test checks the bubble value EnterAnimation leaves per lizard
 * type, and that a specific message is absent from Game.Errors.
 */
using fanged;
using MoreSlugcats;
using Xunit;
using Rel = CreatureTemplate.Relationship.Type;

namespace tests;

/// <summary>
/// xUnit does not run tests of one collection in parallel, so Game.Errors, read at the end, is not
/// written by another test of this collection at the same time.
/// </summary>
[Collection(nameof(Game))]
public class StanceTests
{
    private static (Rel type, float intensity) Stance(Lizard lizard, Creature other, int communicating = 0)
    {
        // Lizards without a yellowAI skip this, so communicating has no effect for them, as with
        // the yellow lizard that keeps the game answer.
        if (lizard.AI.yellowAI != null)
            lizard.AI.yellowAI.communicating = communicating;
        var rep = lizard.AI.tracker.RepresentationForCreature(other.abstractCreature, true);
        // Contact is forced before the lookup so the answer does not depend on whether the lizard
        // could actually see the target from its position.
        rep.VisualContact = true;
        var relationship = lizard.AI.relationshipTracker.RelationshipOf(rep);
        return (relationship.type, relationship.intensity);
    }

    private static Creature Stunned(Creature creature)
    {
        // Returns the same creature so a stunned target can be built inside the Stance call.
        creature.Stun(100);
        return creature;
    }

    [Fact]
    public void Fanged_stances_toward_other_lizards_follow_pack_calls_and_stun()
    {
        var scene = new Scene();
        var fanged = scene.Lizard(CreatureTemplateType.Fanged, 3);

        // Each target sits at a new x so none shares the fanged lizard's spot at 3.
        Assert.Equal((Rel.AgressiveRival, 0.2f), Stance(fanged, scene.Lizard(CreatureTemplate.Type.BlueLizard, 6)));
        Assert.Equal((Rel.Eats, 0.4f), Stance(fanged, Stunned(scene.Lizard(MoreSlugcatsEnums.CreatureTemplateType.ZoopLizard, 8))));
        // A blue lizard moves from AgressiveRival 0.2 to Attacks 0.4 at communicating 5, while a
        // pink lizard at 7 does not, so the result depends on target type and not only on the
        // count.
        Assert.Equal((Rel.Attacks, 0.4f), Stance(fanged, scene.Lizard(CreatureTemplate.Type.BlueLizard, 10), communicating: 5));
        Assert.Equal((Rel.Eats, 0.4f), Stance(fanged, Stunned(scene.Lizard(CreatureTemplate.Type.BlueLizard, 12)), communicating: 5));
        Assert.Equal((Rel.AgressiveRival, 0.2f), Stance(fanged, scene.Lizard(CreatureTemplate.Type.PinkLizard, 14), communicating: 7));
        Assert.Equal((Rel.Attacks, 0.5f), Stance(fanged, Stunned(scene.Lizard(CreatureTemplate.Type.PinkLizard, 16)), communicating: 7));
        // Pink gives Ignores 0 at 6 but AgressiveRival 0.2 at 7, so the two calls sit on either
        // side of a boundary.
        Assert.Equal((Rel.Ignores, 0f), Stance(fanged, scene.Lizard(CreatureTemplate.Type.PinkLizard, 18), communicating: 6));
        Assert.Equal((Rel.Pack, 0.7f), Stance(fanged, scene.Lizard(CreatureTemplateType.Fanged, 20), communicating: 7));
    }

    [Fact]
    public void Fanged_stances_toward_spiders_drop_bugs_and_vultures_follow_their_thresholds()
    {
        var scene = new Scene();
        var fanged = scene.Lizard(CreatureTemplateType.Fanged, 3);
        // Unlike scene.Lizard, this returns the realized creature of a plain added entity.
        Creature Add(CreatureTemplate.Type type, int x) => scene.Add(type, x).realizedCreature;

        // Each pair brackets a threshold: Attacks at 3 and Afraid at 2 for big spiders, 2 and 1
        // for drop bugs, 11 and 10 for vultures.
        Assert.Equal((Rel.Attacks, 0.8f), Stance(fanged, Add(CreatureTemplate.Type.BigSpider, 6), communicating: 3));
        Assert.Equal((Rel.Afraid, 0.77f), Stance(fanged, Add(CreatureTemplate.Type.BigSpider, 7), communicating: 2));
        Assert.Equal((Rel.Eats, 0.8f), Stance(fanged, Stunned(Add(CreatureTemplate.Type.BigSpider, 8))));
        Assert.Equal((Rel.Attacks, 0.8f), Stance(fanged, Add(CreatureTemplate.Type.DropBug, 9), communicating: 2));
        Assert.Equal((Rel.Afraid, 0.7f), Stance(fanged, Add(CreatureTemplate.Type.DropBug, 10), communicating: 1));
        Assert.Equal((Rel.Eats, 0.73f), Stance(fanged, Stunned(Add(CreatureTemplate.Type.DropBug, 11))));
        Assert.Equal((Rel.Attacks, 0.8f), Stance(fanged, Add(CreatureTemplate.Type.Vulture, 12), communicating: 11));
        Assert.Equal((Rel.Afraid, 0.9f), Stance(fanged, Add(CreatureTemplate.Type.Vulture, 13), communicating: 10));
        Assert.Equal((Rel.Attacks, 0.88f), Stance(fanged, Stunned(Add(CreatureTemplate.Type.Vulture, 14))));
    }

    [Fact]
    public void Fanged_stance_toward_a_slugcat_follows_its_spear_its_mask_and_the_pack()
    {
        var scene = new Scene();
        // A new lizard per call keeps state such as usedToVultureMask from carrying between
        // asserts.
        Lizard Fanged() => scene.Lizard(CreatureTemplateType.Fanged, 3);
        Creature Slugcat(int x, PhysicalObject held = null)
        {
            var slugcat = scene.Add(CreatureTemplate.Type.Slugcat, x).realizedCreature;
            // Only grasp slot 0 is set; null clears it, giving an empty-handed slugcat.
            slugcat.grasps[0] = held == null ? null : new Creature.Grasp(held);
            return slugcat;
        }

        var plain = Stance(Fanged(), Slugcat(6));
        Assert.Equal(Rel.Eats, plain.type);
        // Pow(1/3, 0.3) is about 0.7192; the check is to 5 decimal places.
        Assert.Equal(UnityEngine.Mathf.Pow(1f / 3f, 0.3f), plain.intensity, 5);
        Assert.Equal((Rel.Eats, 0.4f), Stance(Fanged(), Slugcat(8, new Spear())));
        // The same spear-holding slugcat at x 25 instead of 8 yields StayOutOfWay 0.6, so distance
        // alone decides this case.
        Assert.Equal((Rel.StayOutOfWay, 0.6f), Stance(Fanged(), Slugcat(25, new Spear())));
        var tracking = Fanged();
        // An unrealized fly at 40 gives the lizard a second tracked creature; the loop then checks
        // that twenty repeated reads stay at Eats 0.4.
        tracking.AI.tracker.SeeCreature(scene.Add(CreatureTemplate.Type.Fly, 40, realize: false));
        var near = Slugcat(8, new Spear());
        for (int tick = 0; tick < 20; tick++)
            Assert.Equal((Rel.Eats, 0.4f), Stance(tracking, near));
        Assert.Equal((Rel.Afraid, 0.6f), Stance(Fanged(), Slugcat(8, new VultureMask())));
        Assert.Equal((Rel.Afraid, 0.9f), Stance(Fanged(), Slugcat(8, new VultureMask { King = true })));
        // A communicating count of 11 turns mask fear into Attacks 0.8.
        Assert.Equal((Rel.Attacks, 0.8f), Stance(Fanged(), Slugcat(8, new VultureMask()), communicating: 11));

        var used = Fanged();
        // At 649 fear drops to 0.3, and at 700 the mask no longer frightens and the slugcat is
        // eaten.
        used.AI.usedToVultureMask = 649;
        Assert.Equal((Rel.Afraid, 0.3f), Stance(used, Slugcat(8, new VultureMask())));
        used.AI.usedToVultureMask = 700;
        Assert.Equal(Rel.Eats, Stance(used, Slugcat(10, new VultureMask())).type);
    }

    [Fact]
    public void Great_fanged_stances_toward_lizards_centipedes_and_masked_slugcats()
    {
        var scene = new Scene();
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 3);
        var dead = scene.Lizard(CreatureTemplate.Type.PinkLizard, 6);
        dead.dead = true;
        var deadCentipede = scene.Add(CreatureTemplate.Type.Centipede, 7).realizedCreature;
        deadCentipede.dead = true;
        // This great fanged lizard shares x 3 with the tested one and gets Pack 0.2, while the one
        // at 14 gets AgressiveRival 0.8.
        var sameTile = scene.Lizard(CreatureTemplateType.Greatfanged, 3);
        var slugcat = scene.Add(CreatureTemplate.Type.Slugcat, 8).realizedCreature;

        Assert.Equal((Rel.Eats, 0.2f), Stance(great, dead));
        Assert.Equal((Rel.AgressiveRival, 0.4f), Stance(great, scene.Lizard(CreatureTemplate.Type.YellowLizard, 10)));
        Assert.Equal((Rel.Eats, 0.4f), Stance(great, Stunned(scene.Lizard(CreatureTemplate.Type.BlackLizard, 12))));
        Assert.Equal((Rel.AgressiveRival, 0.7f), Stance(great, scene.Lizard(CreatureTemplate.Type.GreenLizard, 13)));
        Assert.Equal((Rel.Pack, 0.2f), Stance(great, sameTile));
        Assert.Equal((Rel.AgressiveRival, 0.8f), Stance(great, scene.Lizard(CreatureTemplateType.Greatfanged, 14)));
        Assert.Equal((Rel.Pack, 0.5f), Stance(great, scene.Lizard(CreatureTemplateType.Fanged, 16)));
        Assert.Equal((Rel.Eats, 0.2f), Stance(great, deadCentipede));
        Assert.Equal((Rel.Eats, 0.8f), Stance(great, scene.Add(CreatureTemplate.Type.Centipede, 18).realizedCreature));

        slugcat.grasps[0] = new Creature.Grasp(new VultureMask());
        Assert.Equal((Rel.Attacks, 0.8f), Stance(great, slugcat));
        slugcat.grasps[0] = new Creature.Grasp(new VultureMask { King = true });
        Assert.Equal((Rel.Afraid, 0.9f), Stance(great, slugcat));
    }

    [Fact]
    public void Other_lizards_and_unhandled_creatures_keep_the_game_answer()
    {
        var scene = new Scene();
        var spider = scene.Add(CreatureTemplate.Type.BigSpider, 6).realizedCreature;

        // Great fanged lizards give the spider Eats 0.7 even with communicating 20, unlike the
        // fanged thresholds above.
        Assert.Equal((Rel.Eats, 0.7f), Stance(scene.Lizard(CreatureTemplateType.Greatfanged, 3), spider, communicating: 20));
        Assert.Equal((Rel.Eats, 0.12f), Stance(scene.Lizard(CreatureTemplateType.Greatfanged, 4), scene.Lizard(CreatureTemplate.Type.BlueLizard, 8)));
        Assert.Equal((Rel.Ignores, 0f), Stance(scene.Lizard(CreatureTemplate.Type.YellowLizard, 5), spider, communicating: 20));
    }

    [Fact]
    public void EnterAnimation_takes_the_yellow_branch_for_yellow_fanged_and_great_fanged_lizards_only()
    {
        var scene = new Scene();
        var lizards = new[] { CreatureTemplate.Type.YellowLizard, CreatureTemplateType.Fanged, CreatureTemplate.Type.PinkLizard, CreatureTemplateType.Greatfanged };
        var bubbles = new int[lizards.Length];
        for (int i = 0; i < lizards.Length; i++)
        {
            // Lizards are placed at x 3, 6, 9 and 12 so each has its own spot.
            var lizard = scene.Lizard(lizards[i], 3 + 3 * i);
            lizard.EnterAnimation(Lizard.Animation.Spit, false);
            Assert.Equal(Lizard.Animation.Spit, lizard.animation);
            bubbles[i] = lizard.bubble;
        }

        // Yellow, fanged and great fanged end with bubble 5, and pink with 0, after entering Spit.
        Assert.Equal(new[] { 5, 5, 0, 5 }, bubbles);
        Assert.DoesNotContain("Couldn't ILHook Lizard.EnterAnimation", Game.Errors.ToString());
    }
}
