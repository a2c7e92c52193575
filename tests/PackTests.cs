/*
 * These tests check how the two breeds join, lead and talk in yellow-lizard packs, share
 * sightings, and choose paths. Lizards are placed at tile x positions in a Scene. yellowAI.Update
 * drives pack joining and calling, and Game.Backup reads, by reflection, the leader and flicker
 * state the plug-in keeps for each yellow AI.
 */
using System.Linq;
using fanged;
using Xunit;

namespace tests;

[Collection(nameof(Game))]
public class PackTests
{
    [Fact]
    public void Great_fanged_pulls_conscious_fanged_of_its_room_into_the_more_dominant_pack()
    {
        var scene = new Scene();
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 8);
        var awake = scene.Lizard(CreatureTemplateType.Fanged, 4);
        var stunned = scene.Lizard(CreatureTemplateType.Fanged, 2);
        // The stunned fanged is expected to stay out of the pack.
        stunned.Stun(100);

        // One update of the great fanged's yellow AI gathers the conscious fanged lizards in its
        // room.
        great.AI.yellowAI.Update();

        Assert.Same(great.AI.yellowAI.pack, awake.AI.yellowAI.pack);
        // Two members: the great fanged and the awake fanged.
        Assert.Equal(2, great.AI.yellowAI.pack.members.Count);
        Assert.NotSame(great.AI.yellowAI.pack, stunned.AI.yellowAI.pack);

        var other = new Scene();
        var follower = other.Lizard(CreatureTemplateType.Greatfanged, 8);
        var leader = other.Lizard(CreatureTemplateType.Fanged, 4);
        // New breed parameters with biteDominance 2 make this fanged the more dominant lizard, so
        // the great fanged joins its pack rather than pulling it in.
        leader.lizardParams = new LizardBreedParams(CreatureTemplateType.Fanged) { biteDominance = 2f };
        var leadersPack = leader.AI.yellowAI.pack;
        var followersPack = follower.AI.yellowAI.pack;

        follower.AI.yellowAI.Update();

        Assert.Same(leadersPack, follower.AI.yellowAI.pack);
        Assert.Same(leadersPack, leader.AI.yellowAI.pack);
        // The follower must also be gone from the pack it had before.
        Assert.DoesNotContain(followersPack.members, m => m.lizard == follower.abstractCreature);
    }

    [Fact]
    public void Leaders_are_marked_and_unmarked_when_removed()
    {
        var scene = new Scene();
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 8);
        var fanged = scene.Lizard(CreatureTemplateType.Fanged, 4);
        var yellow = scene.Lizard(CreatureTemplate.Type.YellowLizard, 2);
        great.AI.yellowAI.Update();
        var pack = great.AI.yellowAI.pack;
        // A plain yellow lizard is added to the pack directly, without any update.
        pack.AddLizard(yellow.abstractCreature);

        Assert.Equal(YellowAI.YellowPack.Role.Leader, pack.members[0].role);
        Assert.True(Game.Backup(great).packLeader);
        Assert.True(Game.Backup(fanged).packLeader);
        // Game.Backup gives null when the table has no entry for an AI, and the yellow lizard has
        // none.
        Assert.Null(Game.Backup(yellow));

        // Removing a member by index and removing one by abstract creature both clear that
        // lizard's leader mark. After both removals only the yellow lizard is left.
        pack.RemoveLizard(pack.members.FindIndex(m => m.lizard == fanged.abstractCreature));
        Assert.False(Game.Backup(fanged).packLeader);
        pack.RemoveLizard(great.abstractCreature);
        Assert.False(Game.Backup(great).packLeader);
        Assert.Single(pack.members);
    }

    [Fact]
    public void Pack_mates_share_sightings_but_a_great_fanged_takes_none_from_its_own_kind()
    {
        var scene = new Scene();
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 8);
        var otherGreat = scene.Lizard(CreatureTemplateType.Greatfanged, 12);
        var fanged = scene.Lizard(CreatureTemplateType.Fanged, 4);
        var slugcat = scene.Add(CreatureTemplate.Type.Slugcat, 20);
        var spider = scene.Add(CreatureTemplate.Type.BigSpider, 22);
        fanged.AI.tracker.SeeCreature(slugcat);
        otherGreat.AI.tracker.SeeCreature(spider);

        // The great fanged takes the fanged's sighting only as a representation without visual
        // contact, and it takes nothing from the other great fanged.
        great.AI.yellowAI.PackMemberIsSeeingCreature(fanged, fanged.AI.tracker.RepresentationForCreature(slugcat, false));
        great.AI.yellowAI.PackMemberIsSeeingCreature(otherGreat, otherGreat.AI.tracker.RepresentationForCreature(spider, false));
        // The same great fanged sighting is taken up by a fanged listener.
        fanged.AI.yellowAI.PackMemberIsSeeingCreature(otherGreat, otherGreat.AI.tracker.RepresentationForCreature(spider, false));

        Assert.False(great.AI.tracker.RepresentationForCreature(slugcat, false).VisualContact);
        Assert.Null(great.AI.tracker.RepresentationForCreature(spider, false));
        Assert.NotNull(fanged.AI.tracker.RepresentationForCreature(spider, false));
    }

    [Fact]
    public void A_new_room_clears_communicating_of_both_breeds_only()
    {
        var scene = new Scene();
        // The lizards stand at tiles 3, 6 and 9 in type order.
        var lizards = new[] { CreatureTemplateType.Greatfanged, CreatureTemplateType.Fanged, CreatureTemplate.Type.YellowLizard }.Select((type, i) => scene.Lizard(type, 3 + 3 * i)).ToArray();
        foreach (var lizard in lizards)
        {
            lizard.AI.yellowAI.communicating = 10;
            lizard.AI.NewRoom(scene.Room);
        }

        // NewRoom resets communicating to 0 for the two new breeds, while the yellow lizard keeps
        // its 10.
        Assert.Equal(new[] { 0, 0, 10 }, lizards.Select(l => l.AI.yellowAI.communicating));
    }

    [Fact]
    public void A_player_controlled_lizard_of_either_breed_calls_its_pack_with_throw()
    {
        var scene = new Scene();
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 8);
        var fanged = scene.Lizard(CreatureTemplateType.Fanged, 4);
        // This fanged is alone in its own Scene, so it has no pack mates to call.
        var alone = new Scene().Lizard(CreatureTemplateType.Fanged, 4);
        var yellow = scene.Lizard(CreatureTemplate.Type.YellowLizard, 12);
        great.AI.yellowAI.Update();
        foreach (var lizard in new[] { great, fanged, alone })
        {
            lizard.safariControlled = true;
            lizard.inputWithDiagonals = new Player.InputPackage { thrw = true };
        }
        yellow.safariControlled = true;
        // The yellow lizard gets jump instead of throw and is still expected to call.
        yellow.inputWithDiagonals = new Player.InputPackage { jmp = true };
        // Set to 0 so that any non-zero value after the loop comes from the controlled update.
        great.AI.yellowAI.communicating = 0;

        foreach (var lizard in new[] { great, fanged, alone, yellow })
            lizard.AI.yellowAI.Update();

        Assert.True(great.AI.yellowAI.communicating > 0);
        Assert.True(fanged.AI.yellowAI.communicating > 0);
        Assert.Equal(0, alone.AI.yellowAI.communicating);
        Assert.True(yellow.AI.yellowAI.communicating > 0);
    }

    [Fact]
    public void A_calling_great_fanged_pack_pulses_the_backup_flicker_once_per_AI_tick()
    {
        var scene = new Scene();
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 8);
        scene.Lizard(CreatureTemplateType.Fanged, 4);
        great.AI.yellowAI.communicating = 100;

        // Ten AI ticks while calling. The flicker falls by 0.2 then 0.1 to -0.5, rises by 0.25 to
        // 1, then drops to 0.8, so there is one pulse step per tick.
        var flicker = Enumerable.Range(0, 10).Select(_ =>
        {
            great.AI.Update();
            return Game.Backup(great).currentFlicker;
        }).ToArray();

        Assert.Equal(new[] { -0.2f, -0.4f, -0.5f, -0.25f, 0f, 0.25f, 0.5f, 0.75f, 1f, 0.8f }, flicker, new FloatComparer());
        // lastFlicker still holds the value from the tick before, which was 1.
        Assert.Equal(1f, Game.Backup(great).lastFlicker);
    }

    [Fact]
    public void Fanged_lizards_add_resistance_toward_beamless_tiles()
    {
        var scene = new Scene();
        // Only tile (5, 2) has a vertical beam, so the connection to tile 4 is beamless.
        scene.Room.Tiles[5, 2].verticalBeam = true;
        var beamless = new MovementConnection(new WorldCoordinate(0, 4, 2, -1));
        var beam = new MovementConnection(new WorldCoordinate(0, 5, 2, -1));
        var fanged = scene.Lizard(CreatureTemplateType.Fanged, 3).AI;
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 8).AI;

        // At cost 1, a fanged's resistance toward the beamless tile is expected to be 17, while
        // the beam tile stays at 1. The great fanged is left at 1.
        Assert.Equal(17f, fanged.TravelPreference(beamless, new PathCost(1f)).resistance);
        Assert.Equal(1f, fanged.TravelPreference(beam, new PathCost(1f)).resistance);
        Assert.Equal(1f, great.TravelPreference(beamless, new PathCost(1f)).resistance);
    }

    /// <summary>
    /// Treats floats within 1e-5 as equal. GetHashCode gives 0 for every value, so hashing never
    /// separates values that Equals would match.
    /// </summary>
    private sealed class FloatComparer : System.Collections.Generic.IEqualityComparer<float>
    {
        public bool Equals(float a, float b) => System.Math.Abs(a - b) < 1e-5f;

        public int GetHashCode(float value) => 0;
    }
}
