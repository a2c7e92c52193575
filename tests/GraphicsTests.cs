/*
 * These tests check how the two breeds look and sound: limb sounds, voice choice, head sprite
 * names by depth rotation, and gill colours by pack flicker. Each check starts the lizard's
 * graphics module, draws through a new SpriteLeaser and RoomCamera, and reads sprite names or
 * colours by index. Vanilla lizards are drawn beside them to show they keep their own sounds and
 * sprites.
 */
using System;
using System.Linq;
using fanged;
using UnityEngine;
using Xunit;

namespace tests;

[Collection(nameof(Game))]
public class GraphicsTests
{
    private static LizardGraphics Graphics(Lizard lizard)
    {
        // Starts the graphics module on each call. Each test here calls this once per lizard.
        lizard.InitiateGraphicsModule();
        return (LizardGraphics)lizard.graphicsModule;
    }

    /// <summary>
    /// Compares r, g and b to 4 decimal places and ignores alpha.
    /// </summary>
    private static void AssertColor(Color expected, Color actual)
    {
        Assert.Equal(expected.r, actual.r, 4);
        Assert.Equal(expected.g, actual.g, 4);
        Assert.Equal(expected.b, actual.b, 4);
    }

    [Fact]
    public void Both_breeds_step_with_pink_yellow_red_limb_sounds()
    {
        var scene = new Scene();
        foreach (var type in new[] { CreatureTemplateType.Greatfanged, CreatureTemplateType.Fanged })
        {
            var limbs = Graphics(scene.Lizard(type, 4)).limbs;
            Assert.All(limbs, limb => Assert.Equal((SoundID.Lizard_PinkYellowRed_Foot_Grab, SoundID.Lizard_PinkYellowRed_Foot_Release), (limb.grabSound, limb.releaseSeound)));
        }
        // The pink lizard keeps the green foot sound, so only the two new breeds are changed.
        Assert.All(Graphics(scene.Lizard(CreatureTemplate.Type.PinkLizard, 8)).limbs, limb => Assert.Equal(SoundID.Lizard_Green_Foot_Grab, limb.grabSound));
    }

    [Fact]
    public void Voices_are_picked_from_the_loaded_red_or_white_triggers_and_none_loaded_is_silence()
    {
        var scene = new Scene();
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 4);
        var fanged = scene.Lizard(CreatureTemplateType.Fanged, 8);
        var pink = scene.Lizard(CreatureTemplate.Type.PinkLizard, 12);
        // workingTriggers is indexed by SoundID.Index. Setting an entry to false makes that
        // trigger count as not loaded for this scene's game.
        var triggers = scene.World.game.soundLoader.workingTriggers;

        Assert.StartsWith("Lizard_Voice_Red_", great.voice.GetMyVoiceTrigger().value);
        Assert.StartsWith("Lizard_Voice_White_", fanged.voice.GetMyVoiceTrigger().value);
        Assert.Equal(SoundID.Lizard_Voice_Pink_A, pink.voice.GetMyVoiceTrigger());

        // Unloading A, B, D and E for both colours leaves only the C voices to pick from.
        foreach (var letter in "ABDE")
        {
            triggers[new SoundID("Lizard_Voice_Red_" + letter).Index] = false;
            triggers[new SoundID("Lizard_Voice_White_" + letter).Index] = false;
        }
        Assert.Equal("Lizard_Voice_Red_C", great.voice.GetMyVoiceTrigger().value);
        Assert.Equal("Lizard_Voice_White_C", fanged.voice.GetMyVoiceTrigger().value);

        // Once Red_C is unloaded too, the great fanged has no red voice left and gets None. The
        // fanged still picks a white voice.
        triggers[new SoundID("Lizard_Voice_Red_C").Index] = false;
        Assert.Equal(SoundID.None, great.voice.GetMyVoiceTrigger());
        Assert.StartsWith("Lizard_Voice_White_", fanged.voice.GetMyVoiceTrigger().value);
    }

    [Fact]
    public void Head_sprites_follow_the_head_depth_rotation()
    {
        var scene = new Scene();
        var camera = new RoomCamera();
        string[] Heads(Lizard lizard, float rotation)
        {
            var graphics = Graphics(lizard);
            var leaser = new RoomCamera.SpriteLeaser(graphics, camera);
            // Current and last rotation are set equal, so drawing with timeStacker 1 uses exactly
            // this rotation.
            graphics.headDepthRotation = graphics.lastHeadDepthRotation = rotation;
            graphics.DrawSprites(leaser, camera, 1f, default);
            // The five sprites from SpriteHeadStart are jaw, lower teeth, upper teeth, head and
            // eyes, in that order.
            return leaser.sprites.Skip(graphics.SpriteHeadStart).Take(5).Select(s => s.element.name).ToArray();
        }
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 4);

        // A rotation of 0 picks frame 3, 0.5 picks frame 2 and -1 picks frame 0.
        Assert.Equal(new[] { "GreatFangedJaw0.3", "GreatFangedLowerTeeth0.3", "GreatFangedUpperTeeth0.3", "GreatFangedHead0.3", "GreatFangedEyes0.3" }, Heads(great, 0f));
        Assert.Equal("GreatFangedHead0.2", Heads(great, 0.5f)[3]);
        Assert.Equal("GreatFangedHead0.0", Heads(great, -1f)[3]);
        Assert.Equal(new[] { "FangedJaw0.2", "FangedLowerTeeth0.2", "FangedUpperTeeth0.2", "FangedHead0.2", "FangedEyes0.2" }, Heads(scene.Lizard(CreatureTemplateType.Fanged, 8), 0.5f));
        // A yellow lizard's five sprites at that index stay Futile_White.
        Assert.All(Heads(scene.Lizard(CreatureTemplate.Type.YellowLizard, 12), 0.5f), name => Assert.Equal("Futile_White", name));
    }

    [Fact]
    public void Great_fanged_gills_pulse_by_the_flicker_and_the_leader_keeps_its_coloured_layer()
    {
        var scene = new Scene();
        var camera = new RoomCamera();
        var red = new Color(1f, 0.02f, 0f);
        Color[] Gills(Lizard lizard, bool leader, float flicker)
        {
            // Sets the leader flag and flicker in the plug-in's per-AI state before drawing. Both
            // values are set so that drawing with timeStacker 1 sees exactly this flicker.
            var backup = Game.Backup(lizard);
            backup.packLeader = leader;
            backup.currentFlicker = backup.lastFlicker = flicker;
            var graphics = Graphics(lizard);
            var leaser = new RoomCamera.SpriteLeaser(graphics, camera);
            graphics.DrawSprites(leaser, camera, 1f, default);
            return leaser.sprites.Skip(graphics.gills.startSprite).Select(s => s.color).ToArray();
        }
        var great = scene.Lizard(CreatureTemplateType.Greatfanged, 4);
        // The pulsed colour is 60% of the way from black to the breed's standard colour.
        var pulsed = Color.Lerp(Color.black, great.lizardParams.standardColor, 0.6f);

        // A plain member at flicker 1 is expected to show the full pulsed colour on its first gill
        // sprite and red (1, 0.02, 0) on its fourth.
        var member = Gills(great, leader: false, flicker: 1f);
        AssertColor(pulsed, member[0]);
        AssertColor(red, member[3]);
        // A leader at flicker 0.5 shows half the pulsed colour on the first sprite and black on
        // the fourth.
        var leader = Gills(great, leader: true, flicker: 0.5f);
        AssertColor(Color.Lerp(Color.black, pulsed, 0.5f), leader[0]);
        AssertColor(Color.black, leader[3]);

        // A stunned great fanged draws every gill sprite black, even at full flicker.
        great.Stun(10);
        Assert.All(Gills(great, leader: false, flicker: 1f), color => AssertColor(Color.black, color));

        var fanged = scene.Lizard(CreatureTemplateType.Fanged, 8);
        // The fanged's gills don't pulse: the first sprite is black and the fourth keeps the
        // standard colour.
        var fangedGills = Gills(fanged, leader: false, flicker: 1f);
        AssertColor(Color.black, fangedGills[0]);
        AssertColor(fanged.lizardParams.standardColor, fangedGills[3]);
    }
}
