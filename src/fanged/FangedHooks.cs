using Mono.Cecil.Cil;
using static On.LizardAI;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using MonoMod.Cil;

namespace fanged
{
    /// <summary>
    /// Main class for hooks and ILs.
    /// </summary>
    internal static class FangedHooks
    {
        // Linked universal hooks:

        internal static void Apply()
        {
            //A fistair on outsider AI, to add Great Fanged Lizards to the list of interesting critters.
            IL.OverseerAbstractAI.HowInterestingIsCreature += il =>
            {
                ILCursor curs = new(il);
                ILLabel label = null;
                // Default MoveType leaves the cursor before the matched yellow-lizard test. The
                // emitted check runs first and jumps to the same "interesting" target.
                if (curs.TryGotoNext(
                    x => x.MatchLdarg(1),
                    x => x.MatchLdfld<AbstractCreature>("creatureTemplate"),
                    x => x.MatchLdfld<CreatureTemplate>("type"),
                    x => x.MatchLdsfld<CreatureTemplate.Type>("YellowLizard"),
                    x => x.MatchCall(out _),
                    x => x.MatchBrtrue(out label)) && label != null)
                {
                    curs.Emit(OpCodes.Ldarg_1);
                    curs.EmitDelegate((AbstractCreature testCrit) =>
                    {
                        // An ExtEnum compares by value, so this matches only the registered
                        // Greatfanged type.
                        return testCrit.creatureTemplate.type == CreatureTemplateType.Greatfanged;
                    });
                    curs.Emit(OpCodes.Brtrue, label);
                }
                else
                {
                    FangedPlugin.logger.LogError("Couldn't ILHook OverseerAbstractAI.HowInteresting Is Great Fanged Lizard!");
                }

                // A fresh cursor finds the same vanilla test again. The Fanged check goes right
                // before it, after the Greatfanged check already inserted there.
                ILCursor curs1 = new(il);
                ILLabel label2 = null;
                if (curs1.TryGotoNext(
                    x => x.MatchLdarg(1),
                    x => x.MatchLdfld<AbstractCreature>("creatureTemplate"),
                    x => x.MatchLdfld<CreatureTemplate>("type"),
                    x => x.MatchLdsfld<CreatureTemplate.Type>("YellowLizard"),
                    x => x.MatchCall(out _),
                    x => x.MatchBrtrue(out label2)) && label2 != null)
                {
                    curs1.Emit(OpCodes.Ldarg_1);
                    curs1.EmitDelegate((AbstractCreature testCrit) =>
                    {
                        return testCrit.creatureTemplate.type == CreatureTemplateType.Fanged;
                    });
                    curs1.Emit(OpCodes.Brtrue, label2);
                }
                else
                {
                    FangedPlugin.logger.LogError("Couldn't ILHook OverseerAbstractAI.HowInteresting Is Fanged Lizard!");
                }
            };

            // A hook nedeed for setting distinct sounds to the lizard limbs, depending on the lizard.
            On.LizardLimb.ctor += (orig, self, owner, connectionChunk, num, rad, sfFric, aFric, huntSpeed, quickness, otherLimbInPair) =>
            {
                // Vanilla sets the default limb sounds first; both breeds then take the
                // pink/yellow/red footstep sounds.
                orig(self, owner, connectionChunk, num, rad, sfFric, aFric, huntSpeed, quickness, otherLimbInPair);
                if (owner is LizardGraphics liz)
                {
                    if (liz.lizard?.Template.type == CreatureTemplateType.Greatfanged)
                    {
                        self.grabSound = SoundID.Lizard_PinkYellowRed_Foot_Grab;
                        self.releaseSeound = SoundID.Lizard_PinkYellowRed_Foot_Release;
                    }
                }
                if (owner is LizardGraphics lizz)
                {
                    if (lizz.lizard?.Template.type == CreatureTemplateType.Fanged)
                    {
                        self.grabSound = SoundID.Lizard_PinkYellowRed_Foot_Grab;
                        self.releaseSeound = SoundID.Lizard_PinkYellowRed_Foot_Release;
                    }
                }
            };

            // Personalized voices for each lizard type.
            On.LizardVoice.GetMyVoiceTrigger += (orig, self) =>
            {
                // Vanilla chooses first; the two branches replace its choice only for these
                // breeds.
                SoundID voice = orig(self);
                if (self.lizard is Lizard greatFanged && greatFanged.Template.type == CreatureTemplateType.Greatfanged)
                {
                    string[] letters = { "A", "B", "C", "D", "E" };
                    List<SoundID> validVoices = new();
                    for (int i = 0; i < letters.Length; i++)
                    {
                        SoundID possible = SoundID.None;
                        string soundname = "Lizard_Voice_Red_" + letters[i];
                        // Checking the entries first avoids creating unknown names. The false
                        // argument builds the SoundID without registering it.
                        if (ExtEnum<SoundID>.values.entries.Contains(soundname)) possible = new(soundname, false);
                        // Skips names with no index or whose trigger is not loaded, since
                        // workingTriggers is indexed by SoundID.Index.
                        if (possible != SoundID.None && possible.Index != -1 && greatFanged.abstractCreature.world.game.soundLoader.workingTriggers[possible.Index])
                        {
                            validVoices.Add(possible);
                        }
                    }
                    // With none of the five variants available, the lizard stays silent instead of
                    // keeping the vanilla pick.
                    if (validVoices.Count == 0) voice = SoundID.None;
                    else voice = validVoices[UnityEngine.Random.Range(0, validVoices.Count)];
                }
                if (self.lizard is Lizard fanged && fanged.Template.type == CreatureTemplateType.Fanged)
                {
                    string[] letters = { "A", "B", "C", "D", "E" };
                    List<SoundID> validVoices = new();
                    for (int i = 0; i < letters.Length; i++)
                    {
                        SoundID possible = SoundID.None;
                        string soundname = "Lizard_Voice_White_" + letters[i];
                        if (ExtEnum<SoundID>.values.entries.Contains(soundname)) possible = new(soundname, false);
                        if (possible != SoundID.None && possible.Index != -1 && fanged.abstractCreature.world.game.soundLoader.workingTriggers[possible.Index])
                        {
                            validVoices.Add(possible);
                        }
                    }
                    if (validVoices.Count == 0) voice = SoundID.None;
                    else voice = validVoices[UnityEngine.Random.Range(0, validVoices.Count)];
                }
                return voice;
            };

            // For the moment, we are redefining the creature template in this method. A better way? OnModsInit seems to be deprecated for creature templates.
            On.LizardBreeds.BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate += (orig, type, lizardAncestor, pinkTemplate, blueTemplate, greenTemplate) =>
            {
                if (type == CreatureTemplateType.Greatfanged)
                {
                    // Builds from the pink template, then overwrites the fields below. Everything
                    // not set here keeps the pink value.
                    CreatureTemplate Greatfanged = orig(CreatureTemplate.Type.PinkLizard, lizardAncestor, pinkTemplate, blueTemplate, greenTemplate);
                    // interesting fact: orig(CreatureTemplate.Type.PinkLizard) sets the red lizard's creature template type to... red lizard? Isn't pink?

                    LizardBreedParams breedparams = (LizardBreedParams)Greatfanged.breedParameters;

                    // The template and its breed parameters must both carry the new type, or code
                    // checking either will treat it as pink.
                    Greatfanged.type = type;
                    breedparams.template = type;
                    Greatfanged.name = "Great Fanged Lizard"; //name of the leader for overseer descriptions (doesn't affect the leader name when you fight them)

                    breedparams.baseSpeed = 3.4f; //slowest of the lizards. 3.0f is the speed of the yellow lizard

                    //terrainSpeeds { 0: basic tile, 1: corridor tile, 2: climbable tile, 3: special tile (for example yellow lizard's poles) }
                    breedparams.terrainSpeeds[1] = new LizardBreedParams.SpeedMultiplier(1f, 1f, 1f, 1f);
                    breedparams.terrainSpeeds[2] = new LizardBreedParams.SpeedMultiplier(1.0f, 0.8f, 1f, 1f);
                    breedparams.terrainSpeeds[3] = new LizardBreedParams.SpeedMultiplier(1f, 1f, 0.75f, 1f);
                    //poles become more important for him considerg his speed penalties. I used the pink one as base
                    //pink lizard has the max speed increase in corridors (dashy thing is input dependant). I can see the opposite being interesting for this
                    breedparams.terrainSpeeds[4] = new LizardBreedParams.SpeedMultiplier(0.1f, 1f, 1f, 1f);
                    breedparams.terrainSpeeds[5] = new LizardBreedParams.SpeedMultiplier(0.1f, 1f, 1f, 1f);

                    breedparams.standardColor = new UnityEngine.Color(0.2f, 1f, 0.7f); // RGB color for the skin? Might have to edit the sprites
                    Greatfanged.meatPoints = 6; //Killing body, does not affect tongue

                    breedparams.biteDelay = 14; //pink lizard biteDelay is 12; It's the "wind-up" frames
                    breedparams.biteInFront = 20f; //yellow lizard biteInFront is 30f. I prefer to use defaults.
                    breedparams.biteHomingSpeed = 4.5f; //the lungeyness of a bite. Pink is 4. Higher is faster

                    breedparams.biteChance = 0.76f; //pink is 0.7
                    breedparams.attemptBiteRadius = 120f; //pink is 105
                    breedparams.getFreeBiteChance = 0.9f; //pink is 0.85
                    breedparams.biteDamage = 1.25f; //pink is 1.2
                    breedparams.biteDamageChance = 0.33f; //pink is 0.33

                    breedparams.toughness = 1.92f;// Probably lowered this by a bit. How much damage they take.
                    Greatfanged.baseDamageResistance = 3.84f; //pink is 2.6
                    Greatfanged.baseStunResistance = 1.2f; //pink is 1.0
                    breedparams.stunToughness = 1.2f; //pink is 1 //the stronger it is, the more the lizard can withstand a stun, which goes down more slowly
                    breedparams.regainFootingCounter = 7; //pink is 5. This is the number of frames that a lizard can't move until he stands up

                    breedparams.bodyMass = 4.2f; //pink is 3f //Body Lenght 700 my beloveds!
                    breedparams.bodySizeFac = 1.1f; //pink is 1f //just changes hitboxes. CURRENTLY USING FOR TALLER/SHORTER HEAD
                    breedparams.floorLeverage = 8f; //pink is 10f //maximum leverage the legs can get from ground before it can fall
                    breedparams.maxMusclePower = 5f; //pink is 3f //muscle power - more is more power

                    breedparams.wiggleSpeed = 0.4f; //pink is 0.34f
                    breedparams.wiggleDelay = 20;
                    breedparams.bodyStiffnes = 0.4f; //More dragging, move slower
                    breedparams.swimSpeed = 0.3f; //pink is 0.2

                    breedparams.idleCounterSubtractWhenCloseToIdlePos = 10; //pink is 1.
                    breedparams.danger = 0.6f; //pink is 0.3
                    breedparams.aggressionCurveExponent = 0.7f; //pink is 0.3
                    breedparams.headShieldAngle = 120f; //pink is 80f
                    breedparams.canExitLounge = false; //pink is true //Just a bad opening
                    breedparams.canExitLoungeWarmUp = false; //pink is false //Canceling the lunge midway
                    //Remember that line 539 from LizardAI, could throw errors if this is false and canExitLoungeWarmUp is true
                    breedparams.findLoungeDirection = 0.5f; //pink is 0.2 //how much he can change lunge direction mid-lunge
                    breedparams.loungeDistance = 300f; //pink is 150
                    breedparams.preLoungeCrouch = 7; //pink is 7 ///GUTS: How many frames will it crouch before lunging
                    breedparams.preLoungeCrouchMovement = -0.4f; //pink is -0.4
                    breedparams.loungeSpeed = 1.5f; //how quickly does it accelerate
                    breedparams.loungeMaximumFrames = 30; //pink is 30
                    breedparams.loungePropulsionFrames = 30; //pink is 20 
                    breedparams.loungeJumpyness = 0.6f; //pink is 0.2
                    breedparams.loungeDelay = 40; //pink is 25
                    breedparams.riskOfDoubleLoungeDelay = 0.1f;
                    breedparams.postLoungeStun = 15; //pink is 0.2
                    breedparams.loungeTendensy = 0.25f; //pink is 0.1

                    Greatfanged.visualRadius = 1800f; //Draw distance of all creatures. Set relative to region's base - Miros is 780. //pink is 1500
                    Greatfanged.waterVision = 0.1f; //pink is 0.5
                    Greatfanged.throughSurfaceVision = 0.3f; //pink is 0.9

                    Greatfanged.damageRestistances[Creature.DamageType.Bite.Index, 0] = 2.5f;       //Attack damage taken 
                    Greatfanged.damageRestistances[Creature.DamageType.Electric.Index, 0] = 10f;    //Lasertag
                    Greatfanged.damageRestistances[Creature.DamageType.Water.Index, 0] = -3f;     //pink is 10, it deals damage to pinkys

                    breedparams.perfectVisionAngle = 1.0f; //yellow is 1.0 //pink is 0.9
                    breedparams.periferalVisionAngle = 0.3f; //yellow is 0.2857143	 //pink is 0.24
                    breedparams.biteDominance = 1.0f; //yellow is 1.0 //pink is 0.3
                    breedparams.limbSize = 1.3f; //yellow is 1.3 //pink is 0.95
                    breedparams.limbThickness = 1.1f;
                    breedparams.stepLength = 1.0f; //yellow is 1.0 //pink is 1.0
                    breedparams.liftFeet = 0.3f;  //yellow is 0.3 //pink is 0.3
                    breedparams.feetDown = 0.5f; //yellow is 0.5 //pink is 0.5
                    breedparams.noGripSpeed = 0.25f;
                    breedparams.limbSpeed = 4f;  //yellow is 4f //pink is 4f 
                    breedparams.limbQuickness = 0.4f; //yellow, pink are 0.4f //pink is 0.4f
                    breedparams.limbGripDelay = 1;
                    breedparams.biteHomingSpeed = 3.0f;
                    breedparams.smoothenLegMovement = true;
                    breedparams.legPairDisplacement = 0.4f; //yellow is 0.4f
                    breedparams.walkBob = 2.7f; //yellow is 2.0f //pink is 2.7f

                    breedparams.tailSegments = 9; //yellow is 3 or 4? //pink is 9
                    breedparams.tailStiffness = 300f; //yellow is 300f //pink is 300f
                    breedparams.tailStiffnessDecline = 0.25f; //yellow is 0.5f (probably a typo) //pink is 0.25f
                    breedparams.tailLengthFactor = 1.0f; //yellow is 1.0f //pink is 0.95
                    breedparams.tailColorationStart = 0.9f; //yellow is 0.2f //pink is 0.9
                    breedparams.tailColorationExponent = 8f; //yellow is 5f //pink is 8f

                    breedparams.headSize = 1.4f; //pink is 1f; 
                    breedparams.neckStiffness = 0.35f; //yellow is 0.69f
                    breedparams.jawOpenAngle = 150f; //yellow is 150f //pink is 150f
                    breedparams.jawOpenLowerJawFac = 0.5555445f;
                    breedparams.jawOpenMoveJawsApart = 50f; // (originally 40f - good for eyes, bad for throat pic) not sure. tone down if it glitches the pass. it's like open the jaws as if they were closed.
                    breedparams.headGraphics = new int[] { 0, 0, 0, 2, 0 }; //Head mirrorings, not as important as the creature color.
                    breedparams.framesBetweenLookFocusChange = 20; //yellow is 40 //pink is 20. Quite low values that make him "twitchyDesu". Up for tweaking

                    breedparams.tamingDifficulty = 4f; //pink is 1

                    Greatfanged.movementBasedVision = 0.3f; //was 0.2f //this is the only line of code which isn't already in the CTR (it is in the 681898458 mod)
                    Greatfanged.waterPathingResistance = 3f; //default for PinkLizard, YellowLizard, and Salamander; not specified for Blue. //pink is 3
                    // Copies danger, so it must stay after danger is set above.
                    Greatfanged.dangerousToPlayer = breedparams.danger;

                    Greatfanged.AI = true;
                    Greatfanged.usesCreatureHoles = true; //pink is true //Vanilla, not compat'd currently
                    Greatfanged.usesNPCTransportation = true;
                    Greatfanged.usesRegionTransportation = true; //pink is true
                    Greatfanged.doPreBakedPathing = false; //pink is false
                    Greatfanged.requireAImap = true;
                    Greatfanged.throwAction = "Spit"; //pink is Grab. //SPITBEAK
                    // The second assignment wins, so the Greatfanged's throw action ends up as
                    // "Call".
                    Greatfanged.throwAction = "Call"; // Used for Fanged
                    // Pathing data is borrowed from the yellow lizard's template, which must
                    // already exist in StaticWorld.
                    Greatfanged.preBakedPathingAncestor = StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.YellowLizard);

                    return Greatfanged;
                }
                if (type == CreatureTemplateType.Fanged)
                {
                    // Same construction as the Greatfanged: pink base, then overrides.
                    CreatureTemplate Fanged = orig(CreatureTemplate.Type.PinkLizard, lizardAncestor, pinkTemplate, blueTemplate, greenTemplate);
                    // interesting fact: orig(CreatureTemplate.Type.PinkLizard) sets the red lizard's creature template type to... red lizard? Isn't pink?

                    LizardBreedParams breedparams = (LizardBreedParams)Fanged.breedParameters;

                    Fanged.type = type;
                    breedparams.template = type;
                    Fanged.name = "Fanged Lizard"; //name of the leader for overseer descriptions (doesn't affect the leader name when you fight them)

                    breedparams.baseSpeed = 4f; //slowest of the lizards. 3.0f is the speed of the yellow lizard

                    //terrainSpeeds { 0: basic tile, 1: corridor tile, 2: climbable tile, 3: special tile (for example yellow lizard's poles) }
                    breedparams.terrainSpeeds[1] = new LizardBreedParams.SpeedMultiplier(1f, 1f, 1f, 1f);
                    breedparams.terrainSpeeds[2] = new LizardBreedParams.SpeedMultiplier(1.1f, 1f, 1f, 1f);
                    breedparams.terrainSpeeds[3] = new LizardBreedParams.SpeedMultiplier(1.1f, 1f, 0.8f, 1f);
                    //poles become more important for him considerg his speed penalties. I used the pink one as base
                    //pink lizard has the max speed increase in corridors (dashy thing is input dependant). I can see the opposite being interesting for this
                    breedparams.terrainSpeeds[4] = new LizardBreedParams.SpeedMultiplier(0.1f, 1f, 1f, 1f);
                    breedparams.terrainSpeeds[5] = new LizardBreedParams.SpeedMultiplier(0.1f, 1f, 1f, 1f);

                    breedparams.standardColor = new UnityEngine.Color(0f, 0.7f, 0.4f); // RGB color for the skin? Might have to edit the sprites
                    Fanged.meatPoints = 2; //Killing body, does not affect tongue

                    breedparams.biteDelay = 20; //pink lizard biteDelay is 12; It's the "wind-up" frames
                    breedparams.biteInFront = 20f; //yellow lizard biteInFront is 30f. I prefer to use defaults.
                    breedparams.biteHomingSpeed = 3.5f; //the lungeyness of a bite. Pink is 4. Higher is faster

                    breedparams.biteChance = 0.6f; //pink is 0.7
                    breedparams.attemptBiteRadius = 80f; //pink is 105
                    breedparams.getFreeBiteChance = 1f; //pink is 0.85
                    breedparams.biteDamage = 0.8f; //pink is 1.2
                    breedparams.biteDamageChance = .20f; //pink is 0.33

                    breedparams.toughness = 0.7f;// Probably lowered this by a bit. How much damage they take.
                    Fanged.baseDamageResistance = 1.4f; //pink is 2.6
                    Fanged.baseStunResistance = 1f; //pink is 1.0
                    breedparams.stunToughness = 1f; //pink is 1 //the stronger it is, the more the lizard can withstand a stun, which goes down more slowly
                    breedparams.regainFootingCounter = 1; //pink is 5. This is the number of frames that a lizard can't move until he stands up

                    breedparams.bodyMass = 1.2f; //pink is 3f //Body Lenght 700 my beloveds!
                    breedparams.bodySizeFac = 0.9f; //pink is 1f //just changes hitboxes. CURRENTLY USING FOR TALLER/SHORTER HEAD
                    breedparams.floorLeverage = 8f; //pink is 10f //maximum leverage the legs can get from ground before it can fall
                    breedparams.maxMusclePower = 1f; //pink is 3f //muscle power - more is more power

                    breedparams.wiggleSpeed = 0.4f; //pink is 0.34f
                    breedparams.wiggleDelay = 20;
                    breedparams.bodyStiffnes = 0.4f; //More dragging, move slower
                    breedparams.swimSpeed = 0.2f; //pink is 0.2

                    breedparams.idleCounterSubtractWhenCloseToIdlePos = 10; //pink is 1.
                    breedparams.danger = 0.3f; //pink is 0.3
                    breedparams.aggressionCurveExponent = 0.3f; //pink is 0.2
                    breedparams.headShieldAngle = 80f; //pink is 80f
                    breedparams.canExitLounge = true; //pink is true //Just a bad opening
                    breedparams.canExitLoungeWarmUp = false; //pink is false //Canceling the lunge midway
                    //Remember that line 539 from LizardAI, could throw errors if this is false and canExitLoungeWarmUp is true
                    breedparams.findLoungeDirection = 0.2f; //pink is 0.2 //how much he can change lunge direction mid-lunge
                    breedparams.loungeDistance = 120f; //pink is 150
                    breedparams.preLoungeCrouch = 7; //pink is 7 ///GUTS: How many frames will it crouch before lunging
                    breedparams.preLoungeCrouchMovement = -0.4f; //pink is -0.4
                    breedparams.loungeSpeed = 1.0f; //how quickly does it accelerate
                    breedparams.loungeMaximumFrames = 30; //pink is 30
                    breedparams.loungePropulsionFrames = 20; //pink is 20 
                    breedparams.loungeJumpyness = 0.2f; //pink is 0.2
                    breedparams.loungeDelay = 25; //pink is 20. 
                    breedparams.riskOfDoubleLoungeDelay = 0.1f;
                    breedparams.postLoungeStun = 20;
                    breedparams.loungeTendensy = 0.1f;

                    Fanged.visualRadius = 1500f; //Draw distance of all creatures. Set relative to region's base - Miros is 780.
                    Fanged.waterVision = 0.1f; //pink is 0.5
                    Fanged.throughSurfaceVision = 0.5f; //pink is 0.9

                    Fanged.damageRestistances[Creature.DamageType.Bite.Index, 0] = 2.5f;       //Attack damage taken 
                    Fanged.damageRestistances[Creature.DamageType.Electric.Index, 0] = -3f;    //pink is 2f
                    Fanged.damageRestistances[Creature.DamageType.Water.Index, 0] = 10f;     //pink is 10, it deals damage to pinkys

                    breedparams.perfectVisionAngle = 0.9f; //yellow is 1.0 //pink is 0.9
                    breedparams.periferalVisionAngle = 0.24f; //yellow is 0.2857143 //pink is 0.24
                    breedparams.biteDominance = 0.3f; //yellow is 1.0 //pink is 0.3
                    breedparams.limbSize = 0.95f; //yellow is 1.3 //pink is 0.95
                    breedparams.stepLength = 1.0f; //yellow is 1.0 //pink is 1.0
                    breedparams.liftFeet = 0.3f;  //yellow is 0.3 //pink is 0.3
                    breedparams.feetDown = 0.5f; //yellow is 0.5 //pink is 0.5
                    breedparams.noGripSpeed = 0.25f;
                    breedparams.limbSpeed = 4f;  //yellow is 4f //pink is 4f 
                    breedparams.limbQuickness = 0.4f; //yellow, pink are 0.4f //pink is 0.4f
                    breedparams.limbGripDelay = 1;
                    breedparams.biteHomingSpeed = 3.0f;
                    breedparams.smoothenLegMovement = true;
                    breedparams.legPairDisplacement = 0.4f; //yellow is 0.4f
                    breedparams.walkBob = 2.7f; //yellow is 2.0f //pink is 2.7f

                    breedparams.tailSegments = 9; //yellow is 3 or 4? //pink is 9
                    breedparams.tailStiffness = 300f; //yellow is 300f //pink is 300f
                    breedparams.tailStiffnessDecline = 0.25f; //yellow is 0.5f (probably a typo) //pink is 0.25f
                    breedparams.tailLengthFactor = 0.95f; //yellow is 1.0f //pink is 0.95
                    breedparams.tailColorationStart = 0.9f; //yellow is 0.2f //pink is 0.9
                    breedparams.tailColorationExponent = 8f; //yellow is 5f //pink is 8f

                    breedparams.headSize = 1.0f; //pink is 1f; 
                    breedparams.neckStiffness = 0.58f; //yellow is 0.69f //pink is 0.6
                    breedparams.jawOpenAngle = 150f; //yellow is 150f //pink is 150f
                    breedparams.jawOpenLowerJawFac = 0.5555445f;
                    breedparams.jawOpenMoveJawsApart = 38f; // (originally 40f - good for eyes, bad for throat pic) not sure. tone down if it glitches the pass. it's like open the jaws as if they were closed.
                    breedparams.headGraphics = new int[] { 0, 0, 0, 2, 0 }; //Head mirrorings, not as important as the creature color.
                    breedparams.framesBetweenLookFocusChange = 40; //yellow is 40 //pink is 20. Quite low values that make him "twitchyDesu". Up for tweaking

                    breedparams.tamingDifficulty = 1f; //pink is 4?

                    Fanged.movementBasedVision = 0.2f; //was 0.2f //this is the only line of code which isn't already in the CTR (it is in the 681898458 mod)
                    Fanged.waterPathingResistance = 3f; //default for PinkLizard, YellowLizard, and Salamander; not specified for Blue. //pink is 3
                    // Copies danger, so it must follow the danger line above.
                    Fanged.dangerousToPlayer = breedparams.danger;

                    Fanged.usesCreatureHoles = true; //pink is true //Vanilla, not compat'd currently
                    Fanged.usesNPCTransportation = true;
                    Fanged.usesRegionTransportation = true; //pink is true
                    Fanged.doPreBakedPathing = false; //pink is false
                    Fanged.requireAImap = true;
                    Fanged.interestInOtherAncestorsCatches = 1.4f;
                    Fanged.interestInOtherCreaturesCatches = 0f;
                    Fanged.throwAction = "Call"; // Used for Fanged
                    Fanged.preBakedPathingAncestor = StaticWorld.GetCreatureTemplate(CreatureTemplate.Type.YellowLizard);

                    return Fanged;
                }
                // All other breeds are built unchanged.
                return orig(type, lizardAncestor, pinkTemplate, blueTemplate, greenTemplate);
            };

            On.Lizard.ctor += (orig, self, abstractCreature, world) =>
            {
                orig(self, abstractCreature, world);
            };

            On.LizardGraphics.ctor += (orig, self, lizard) =>
            {
                orig(self, lizard);
            };

            // The hook that changes the lizards visuals.
            On.LizardGraphics.DrawSprites += (orig, self, sLeaser, rCam, timeStacker, camPos) =>
            {
                // Vanilla draws first, so the element swaps below override the head sprites it
                // assigned for this frame.
                orig(self, sLeaser, rCam, timeStacker, camPos);
                if (self.lizard.Template.type == CreatureTemplateType.Greatfanged)
                {
                    // Mimicking the head depth rotation for non-salamanders. Picks the head sprites relative to the head rotation.
                    float headRotation = Mathf.Lerp(self.lastHeadDepthRotation, self.headDepthRotation, timeStacker);
                    // Maps head depth rotation to a sprite index from 0 to 3. Rotation 0 gives 3,
                    // 0.5 gives 3 - (int)1.95 = 2, and 1 gives 3 - (int)3.9 = 0. The atlas needs
                    // elements ".0" to ".3" for each part.
                    int headSprite = 3 - (int)(Mathf.Abs(headRotation) * 3.9f);

                    sLeaser.sprites[self.SpriteHeadStart + 0].element = Futile.atlasManager.GetElementWithName("GreatFangedJaw0." + headSprite);
                    sLeaser.sprites[self.SpriteHeadStart + 1].element = Futile.atlasManager.GetElementWithName("GreatFangedLowerTeeth0." + headSprite);
                    sLeaser.sprites[self.SpriteHeadStart + 2].element = Futile.atlasManager.GetElementWithName("GreatFangedUpperTeeth0." + headSprite);
                    sLeaser.sprites[self.SpriteHeadStart + 3].element = Futile.atlasManager.GetElementWithName("GreatFangedHead0." + headSprite);
                    sLeaser.sprites[self.SpriteHeadStart + 4].element = Futile.atlasManager.GetElementWithName("GreatFangedEyes0." + headSprite);
                }
                if (self.lizard.Template.type == CreatureTemplateType.Fanged)
                {
                    // Mimicking the head depth rotation for non-salamanders. Picks the head sprites relative to the head rotation.
                    float headRotation = Mathf.Lerp(self.lastHeadDepthRotation, self.headDepthRotation, timeStacker);
                    // Same mapping as for the Greatfanged: |rotation| 0 → 3, 0.5 → 2, 1 → 0. The
                    // "Fanged*" atlas must hold all four indices.
                    int headSprite = 3 - (int)(Mathf.Abs(headRotation) * 3.9f);

                    sLeaser.sprites[self.SpriteHeadStart + 0].element = Futile.atlasManager.GetElementWithName("FangedJaw0." + headSprite);
                    sLeaser.sprites[self.SpriteHeadStart + 1].element = Futile.atlasManager.GetElementWithName("FangedLowerTeeth0." + headSprite);
                    sLeaser.sprites[self.SpriteHeadStart + 2].element = Futile.atlasManager.GetElementWithName("FangedUpperTeeth0." + headSprite);
                    sLeaser.sprites[self.SpriteHeadStart + 3].element = Futile.atlasManager.GetElementWithName("FangedHead0." + headSprite);
                    sLeaser.sprites[self.SpriteHeadStart + 4].element = Futile.atlasManager.GetElementWithName("FangedEyes0." + headSprite);
                }
            };

            On.LizardAI.ctor += (orig, self, creature, world) =>
            {
                orig(self, creature, world);
                if (self.lizard?.Template.type == CreatureTemplateType.Greatfanged)
                {
                    // Setting yellowAI is what makes every YellowAI hook here apply to these
                    // lizards. Only the Greatfanged also gets a spit tracker, which SpitParalisis
                    // needs.
                    self.AddModule(self.yellowAI = new YellowAI(self));
                    self.AddModule(self.redSpitAI = new LizardAI.LizardSpitTracker(self));
                }
                if (self.lizard?.Template.type == CreatureTemplateType.Fanged)
                {
                    // The Fanged gets pack behaviour but no spit tracker, so SpitParalisis always
                    // returns early for it.
                    self.AddModule(self.yellowAI = new YellowAI(self));                    
                }
            };

            On.YellowAI.YellowPack.RemoveLizard_int += (orig, self, index) =>
            {
                // The member is read before orig removes it, while its realized lizard is still
                // reachable.
                var member = self.members[index];
                if ((member?.lizard?.realizedCreature) is Lizard liz)
                {
                    if (liz.IsGreat() && liz.AI?.yellowAI is YellowAI yAI && s_commFlicker.TryGetValue(yAI, out var backup) && backup.packLeader)
                        backup.packLeader = false; // Passes the leadership to the next liz, even if we remove this design
                    if (liz.IsFanged() && liz.AI?.yellowAI is YellowAI yAI2 && s_commFlicker.TryGetValue(yAI2, out var backup2) && backup2.packLeader)
                        backup2.packLeader = false; // Passes the leadership to the next liz, even if we remove this design
                }
                orig(self, index);
            };
            
            On.YellowAI.YellowPack.RemoveLizard_AbstractCreature += (orig, self, removeLizard) =>
            { 
                // Walks backward over all matching entries, then lets orig do the removal itself.
                for (int i = self.members.Count - 1; i >= 0; i--)
                {
                    if (self.members[i]?.lizard == removeLizard) 
                    {
                        if ((removeLizard?.realizedCreature) is Lizard liz)
                        {
                            if (liz.IsGreat() && liz.AI?.yellowAI is YellowAI yAI && s_commFlicker.TryGetValue(yAI, out var backup) && backup.packLeader)
                                backup.packLeader = false; // Passes the leadership to the next liz, even if we remove this design
                            if (liz.IsFanged() && liz.AI?.yellowAI is YellowAI yAI2 && s_commFlicker.TryGetValue(yAI2, out var backup2) && backup2.packLeader)
                                backup2.packLeader = false; // Passes the leadership to the next liz, even if we remove this design
                        }
                    }
                }
                orig(self, removeLizard);
                
            };

            On.YellowAI.PackMemberIsSeeingCreature += (orig, self, packMember, rep) =>
            {
                // Vanilla sharing runs first; the branches below may share the same creature
                // again.
                orig(self, packMember, rep);
                if (self.lizard.Template.type == CreatureTemplateType.Greatfanged) 
                {
                    // The Greatfanged ignores sightings from other Greatfanged members. It only
                    // takes shared info from Fanged pack mates.
                    if (packMember == self.lizard || rep.representedCreature.realizedCreature == null || packMember.IsGreat() || !rep.VisualContact)
                    {
                        return;
                    }
                    Tracker.CreatureRepresentation rep2 = self.lizard.AI.tracker.RepresentationForObject(rep.representedCreature.realizedCreature, AddIfMissing: false);
                    // A creature this lizard does not track at all is always passed on.
                    if (rep2 == null)
                    {
                        self.RecieveInfoOnCritter(packMember, rep);
                        return;
                    }
                    // Nothing is shared if this lizard already sees the creature itself.
                    if (rep2.VisualContact)
                    {
                        return;
                    }
                    int num = 0;
                    // Otherwise info is shared only if the pack mate can see at least one body
                    // chunk of the creature.
                    while (num < rep.representedCreature.realizedCreature.bodyChunks.Length)
                    {
                        if (packMember.AI.VisualContact(rep.representedCreature.realizedCreature.bodyChunks[num]))
                        {
                            self.RecieveInfoOnCritter(packMember, rep);
                            return;
                        }
                        num++;
                    }
                    return;
                }
                if (self.lizard.Template.type == CreatureTemplateType.Fanged)
                {
                    if (packMember == self.lizard || rep.representedCreature.realizedCreature == null || !rep.VisualContact)
                    {
                        return;
                    }
                    Tracker.CreatureRepresentation rep2 = self.lizard.AI.tracker.RepresentationForObject(rep.representedCreature.realizedCreature, AddIfMissing: false);
                    if (rep2 == null)
                    {
                        self.RecieveInfoOnCritter(packMember, rep);
                        return;
                    }
                    if (rep2.VisualContact)
                    {
                        return;
                    }
                    int num = 0;
                    while (num < rep.representedCreature.realizedCreature.bodyChunks.Length)
                    {
                        if (packMember.AI.VisualContact(rep.representedCreature.realizedCreature.bodyChunks[num]))
                        {
                            self.RecieveInfoOnCritter(packMember, rep);
                            return;
                        }
                        num++;
                    }
                    return;
                }

            };

            On.YellowAI.Update += (orig, self) =>
            {
                orig(self);
                if (self.lizard.Template.type == CreatureTemplateType.Greatfanged)
                {
                    // Every AI tick, the Greatfanged pulls each conscious Fanged in its room
                    // (other than itself) into pack consideration.
                    for (int j = 0; j < self.lizard.room.abstractRoom.creatures.Count; j++)
                    {
                        if (self.lizard.room.abstractRoom.creatures[j].creatureTemplate.type == CreatureTemplateType.Fanged && self.lizard.room.abstractRoom.creatures[j].realizedCreature != null && self.lizard.room.abstractRoom.creatures[j].realizedCreature.Consious && self.lizard.room.abstractRoom.creatures[j] != self.AI.creature)
                        {
                               // Passes null as orig, so recuestingbackup must never call it.
                               recuestingbackup(null, self, self.lizard.room.abstractRoom.creatures[j]);
                        }
                    }
                }
            };

            On.YellowAI.YellowPack.FindLeader += (orig, self) =>
            {
                // Hooking here to find if the yellow pack is composed of Greatfanged lizards. If this is the case, we enable commFlicker and tone on the cosmetics.
                orig(self);
                for (int i = 0; i < self.members.Count; i++)
                {
                    if (self.members[i]?.lizard?.realizedCreature is Lizard lizard)
                    {
                        // A Fanged is marked as leader when it holds the Support role. A
                        // Greatfanged is marked when it holds the Leader role.
                        if (lizard.IsFanged() && lizard.AI?.yellowAI is YellowAI yAI && s_commFlicker.TryGetValue(yAI, out var backup))
                            backup.packLeader = self.members[i].role == YellowAI.YellowPack.Role.Support;

                        if (lizard.IsGreat() && lizard.AI?.yellowAI is YellowAI yAI2 && s_commFlicker.TryGetValue(yAI2, out var backup2))
                            backup2.packLeader = self.members[i].role == YellowAI.YellowPack.Role.Leader;
                    }
                }
            };

            On.YellowAI.ctor += (orig, self, AI) =>
            {
                orig(self, AI);
                // The TryGetValue guard keeps ConditionalWeakTable.Add from throwing on a key that
                // is already present.
                if (self.lizard.Template.type == CreatureTemplateType.Greatfanged && !s_commFlicker.TryGetValue(self, out _))
                    s_commFlicker.Add(self, new());
                if (self.lizard.Template.type == CreatureTemplateType.Fanged && !s_commFlicker.TryGetValue(self, out _))
                    s_commFlicker.Add(self, new());
            };

            On.LizardAI.NewRoom += (orig, self, room) =>
            {
                if (self.yellowAI is YellowAI yAI && self.lizard is Lizard liz)
                {
                    // Communication is cleared before vanilla handles the room change, so a pack
                    // signal does not carry into the new room.
                    if (liz.IsGreat()) yAI.communicating = 0;
                    if (liz.IsFanged()) yAI.communicating = 0;
                }
                orig(self, room);
            };

            IL.YellowAI.Update += il =>
            {
                ILCursor curs = new(il);
                if (curs.TryGotoNext(MoveType.After,
                    x => x.MatchLdarg(0),
                    x => x.MatchLdfld<YellowAI>("lizard"),
                    x => x.MatchLdflda<Creature>("inputWithDiagonals"),
                    x => x.MatchCallOrCallvirt(out _),
                    x => x.MatchLdfld<Player.InputPackage>("jmp")))
                {
                    curs.Emit(OpCodes.Ldarg_0);
                    // MoveType.After leaves the vanilla jmp input bool on the stack. This delegate
                    // takes that bool plus the YellowAI and pushes the bool the rest of the method
                    // reads in its place.
                    curs.EmitDelegate((bool flag, YellowAI self) =>
                    {
                        var lizard = self.lizard;
                        if (lizard == null || (!lizard.IsGreat() && !lizard.IsFanged())) return flag; // Return the dumb bool if it's neither a greatfanged nor a fanged one
                        if (lizard.inputWithDiagonals!.Value.thrw)
                        {
                            var pack = self.pack;
                            // With throw held, the result is true only when the pack has another
                            // member to signal to. A lone lizard or a null pack yields false.
                            return pack != null && (pack.members.Count > 1);
                        }
                        return false;
                    });
                }
                else
                {
                    FangedPlugin.logger.LogError("Couldn't ILHook YellowAI.Update! (part 1)");
                }

                if (curs.TryGotoNext(MoveType.After,
                    x => x.MatchCall<Mathf>("Max"),
                    x => x.MatchStfld<YellowAI>("commFlicker")
                        ))
                {
                    // Runs right after vanilla stores commFlicker each update, so the backup
                    // flicker advances once per AI tick alongside it.
                    curs.Emit(OpCodes.Ldarg_0);
                    curs.EmitDelegate((YellowAI self) =>
                    {
                        var lizard = self.lizard;
                        if (lizard != null && lizard.IsGreat() && s_commFlicker.TryGetValue(self, out var backup))
                        {
                            backup.lastFlicker = backup.currentFlicker;
                            // The flicker steps +0.25 while rising and -0.2 while falling, clamped
                            // to -0.5..1. A full rise from -0.5 to 1 takes 6 ticks; a full fall
                            // from 1 back to -0.5 takes 8 ticks (1.5 / 0.2 = 7.5, rounded up by
                            // the clamp).
                            backup.currentFlicker = Mathf.Clamp(backup.increase ? backup.currentFlicker + 0.25f : backup.currentFlicker - 0.2f, -0.5f, 1f);
                            // Reaching the top, losing consciousness or having no communication
                            // left always switches to falling. This keeps the pulse from sticking
                            // at full brightness.
                            if (backup.currentFlicker >= 1f || !lizard.Consious || self.communicating <= 0)
                            {
                                backup.increase = false;
                                return;
                            }
                            // A new pulse only starts from the bottom of the range, and only while
                            // communicating in a pack of at least two.
                            if (self.communicating > 0 && backup.currentFlicker <= -0.5f)
                            {
                                var pack = self.pack;
                                if (pack != null && pack.members.Count > 1)
                                {
                                    backup.increase = true;
                                }
                            }
                        }

                        if (lizard != null && lizard.IsFanged() && s_commFlicker.TryGetValue(self, out var backup2))
                        {
                            backup2.lastFlicker = backup2.currentFlicker;
                            backup2.currentFlicker = Mathf.Clamp(backup2.increase ? backup2.currentFlicker + 0.25f : backup2.currentFlicker - 0.2f, -0.5f, 1f);
                            if (backup2.currentFlicker >= 1f || !lizard.Consious || self.communicating <= 0)
                            {
                                backup2.increase = false;
                                return;
                            }
                            if (self.communicating > 0 && backup2.currentFlicker <= -0.5f)
                            {
                                var pack = self.pack;
                                if (pack != null && pack.members.Count > 1)
                                {
                                    backup2.increase = true;
                                }
                            }
                        }
                        return;
                    });
                }
                else
                {
                    FangedPlugin.logger.LogError("Couldn't ILHook YellowAI.Update! (part 2)");
                }
            };

            // Add a hook for the axolotl blood cosmetic
            On.LizardCosmetics.AxolotlGills.DrawSprites += (orig, self, sLeaser, rCam, timeStacker, camPos) =>
            {
                orig(self, sLeaser, rCam, timeStacker, camPos);
                if (self.lGraphics is LizardGraphics lGraphics)
                {
                    if (lGraphics.lizard is Lizard lizard && lizard.AI?.yellowAI is YellowAI yAI)
                    {
                        if (lizard.IsGreat() && s_commFlicker.TryGetValue(yAI, out var backup))
                        {
                            // Interpolates between the last two AI-tick flicker values so the
                            // pulse is smooth at render frame rate.
                            float num = Mathf.Lerp(backup.lastFlicker, backup.currentFlicker, timeStacker);
                            if (!lizard.Consious)
                            {
                                // An unconscious lizard always shows the resting colour, whatever
                                // the stored flicker is.
                                num = 0f;
                            }
                            for (int j = self.startSprite + self.scalesPositions.Length - 1; j >= self.startSprite; j--)
                            {
                                // Unity's Color.Lerp clamps t to 0..1, so the negative part of the
                                // flicker range draws as plain head colour. At num = 1 the gills
                                // reach 60% of the way to the effect colour.
                                sLeaser.sprites[j].color = Color.Lerp(lGraphics.HeadColor(timeStacker), Color.Lerp(lGraphics.HeadColor(timeStacker), lGraphics.effectColor, 0.6f), num);
                                if (self.colored)
                                {
                                    // The pack leader's coloured layer stays at head colour. Other
                                    // members blend toward red by the same flicker amount.
                                    sLeaser.sprites[j + self.scalesPositions.Length].color = backup.packLeader ? lGraphics.HeadColor(timeStacker) : Color.Lerp(lGraphics.HeadColor(timeStacker), new Color(1f, 0.02f, 0f), num);
                                }
                            }
                        }
                    }
                }
            };

            // Extra resistance on tiles without beams for the Fanged Lizard.
            On.LizardAI.TravelPreference += (orig, self, connection, cost) =>
            {
                // Resistance is only added on top of vanilla's cost, never lowered.
                PathCost result = orig(self, connection, cost);
                if (self.lizard is Lizard liz && liz.IsFanged())
                {
                    var yAI = self.yellowAI;
                    if (yAI != null)
                    {
                        cost = yAI.TravelPreference(connection, cost);
                        // Tiles with no beam cost 16 extra for the Fanged, steering it toward
                        // climbable routes.
                        if (!liz.room.GetTile(connection.destinationCoord).AnyBeam)
                        {
                            result.resistance += 16f;
                        }
                    }
                }
                return result;
            };


            // This update adds interactions in the lizard's state machine to use its redspit ability over more aggressive actions.
            On.LizardAI.Update += (orig, self) =>
            {
                // The lizard is read before orig so the same reference is used after vanilla's
                // update.
                var lizard = self.lizard;
                orig(self);
                if (lizard != null && lizard.Template.type == CreatureTemplateType.Greatfanged)
                {
                    var redSpitAI = self.redSpitAI;
                    if (redSpitAI?.spitting == true)
                    {
                        if (lizard.animation != Lizard.Animation.Spit)
                        {
                            // Entering the spit animation arms a 14-tick delay before the first
                            // shot. The animation check keeps it from re-arming every frame while
                            // already spitting.
                            redSpitAI.delay = 14;
                            lizard.voice.MakeSound(LizardVoice.Emotion.BloodLust);
                            lizard.EnterAnimation(Lizard.Animation.Spit, false);
                            lizard.bubble = 10;
                            lizard.bubbleIntensity = 1f;
                        }
                    }
                }
            };

            // Hooks for Spitabilty for the Greatfanged.
            IL.Lizard.EnterAnimation += (il) =>
            {
                ILCursor curs = new(il);
                ILLabel label = il.DefineLabel();
                if (curs.TryGotoNext(MoveType.After,
                    x => x.MatchLdarg(0),
                    x => x.MatchCallOrCallvirt<Creature>("get_abstractCreature"),
                    x => x.MatchLdfld<AbstractCreature>("creatureTemplate"),
                    x => x.MatchLdfld<CreatureTemplate>("type"),
                    x => x.MatchLdsfld<CreatureTemplate.Type>("YellowLizard"),
                    x => x.MatchCall(out _),
                    x => x.MatchBrfalse(out _)))
                {
                    // The label is pointed at the instruction just after the matched brfalse,
                    // which is the first instruction of the yellow-lizard branch. The emitted
                    // brtrue lands there.
                    label.Target = curs.Next;
                    // Steps back over the seven matched instructions so the check below runs
                    // before the vanilla yellow-lizard type comparison. A Fanged lizard branches
                    // straight into the yellow-lizard branch without reaching that comparison.
                    curs.Index -= 7;
                    curs.Emit(OpCodes.Ldarg_0);
                    curs.EmitDelegate((Lizard self) =>
                    {
                        return self.IsFanged();
                    });
                    curs.Emit(OpCodes.Brtrue, label);
                }
                else
                {
                    FangedPlugin.logger.LogError("Couldn't ILHook Lizard.EnterAnimationº");
                }

                if (curs.TryGotoNext(MoveType.After,
                    x => x.MatchLdarg(0),
                    x => x.MatchCallOrCallvirt<Creature>("get_abstractCreature"),
                    x => x.MatchLdfld<AbstractCreature>("creatureTemplate"),
                    x => x.MatchLdfld<CreatureTemplate>("type"),
                    x => x.MatchLdsfld<CreatureTemplate.Type>("YellowLizard"),
                    x => x.MatchCall(out _),
                    x => x.MatchBrfalse(out _)))
                {
                    // Same retargeting as the first patch, here for the Greatfanged check. It
                    // lands on the first instruction after the yellow-lizard test.
                    label.Target = curs.Next;
                    curs.Index -= 7;
                    curs.Emit(OpCodes.Ldarg_0);
                    curs.EmitDelegate((Lizard self) =>
                    {
                        return self.IsGreat();
                    });
                    curs.Emit(OpCodes.Brtrue, label);
                }
                else
                {
                    FangedPlugin.logger.LogError("Couldn't ILHook Lizard.EnterAnimation1");
                }
            };

            // The spit animation of the Great Fanged Lizard shoots its paralisis spit instead of the vanilla one.
            IL.Lizard.ActAnimation += il =>
            {
                ILCursor curs = new(il);
                ILLabel label = null;
                if (curs.TryGotoNext(MoveType.After,
                    x => x.MatchLdarg(0),
                    x => x.MatchLdfld<Lizard>("animation"),
                    x => x.MatchLdsfld<Lizard.Animation>("Spit"),
                    x => x.MatchCall(typeof(ExtEnum<Lizard.Animation>).GetMethod("op_Equality")),
                    x => x.MatchBrfalse(out label)) && label != null)
                {
                    // Runs just inside the vanilla spit branch. Returning true jumps to the
                    // branch's false target, so a Greatfanged skips the vanilla spit body and uses
                    // SpitParalisis instead.
                    curs.Emit(OpCodes.Ldarg_0);
                    curs.EmitDelegate((Lizard self) =>
                    {
                        if (self.Template.type == CreatureTemplateType.Greatfanged)
                        {
                            self.SpitParalisis();
                            return true;
                        }
                        return false;
                    });
                    curs.Emit(OpCodes.Brtrue, label);
                }
                else
                {
                    FangedPlugin.logger.LogError("Couldn't ILHook Lizard.ActAnimation!");
                }
            };

            On.YellowAI.ConsiderOtherYellowLizard += recuestingbackup;

            // The paralisis spit uses the shortcut colour of the palette.
            On.LizardSpit.ApplyPalette += (orig, self, sLeaser, rCam, palette) =>
            {
                orig(self, sLeaser, rCam, palette);
                if (self is LizardParalisisSpit)
                {
                    FSprite[] sprites = sLeaser.sprites;
                    // The spit's jagged and slime sprites take the palette's shortcut colour,
                    // distinguishing it from vanilla spit.
                    sprites[self.JaggedSprite].color = palette.shortCutSymbol;
                    // One slime sprite per row of the slime array.
                    for (int i = 0; i < self.slime.GetLength(0); i++)
                    {
                        sprites[self.SlimeSprite(i)].color = palette.shortCutSymbol;
                    }
                }
            };

            On.Lizard.Bite += Paralisisbite;
            On.LizardAI.IUseARelationshipTracker_UpdateDynamicRelationship += LizardAITweaks;
            On.LizardSpit.Update += ParaliticSpit;
        }

        // Makes the other lizard join the pack with the highest leader dominance.
        public static void recuestingbackup(On.YellowAI.orig_ConsiderOtherYellowLizard orig, YellowAI self, AbstractCreature otherLiz)
        {
            // Registers the other lizard with the tracker before any pack comparison.
            self.AI.tracker.SeeCreature(otherLiz);
            // This replaces vanilla ConsiderOtherYellowLizard, since orig is never called. When
            // the packs differ, this lizard joins the other pack if its leader dominance is
            // higher; otherwise, including on a tie, the other lizard is pulled into this pack.
            if (self.Pack(otherLiz.realizedCreature) != self.pack)
            {
                if (self.Pack(otherLiz.realizedCreature).LeaderDominance > self.pack.LeaderDominance)
                {
                    self.pack.RemoveLizard(self.lizard.abstractCreature);
                    self.Pack(otherLiz.realizedCreature).AddLizard(self.lizard.abstractCreature);
                    self.pack = self.Pack(otherLiz.realizedCreature);
                    return;
                }
                (otherLiz.abstractAI.RealAI as LizardAI).yellowAI.pack.RemoveLizard(otherLiz);
                self.pack.AddLizard(otherLiz);
                (otherLiz.abstractAI.RealAI as LizardAI).yellowAI.pack = self.pack;
            }
        }

        // Relationships of both lizards, depending on how much their pack is communicating.
        public static CreatureTemplate.Relationship LizardAITweaks(On.LizardAI.orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, LizardAI lizAI, RelationshipTracker.DynamicRelationship dynamRelat)
        {
            CreatureTemplate.Type lizType = lizAI.lizard.Template.type;
            CreatureTemplate.Type otherType = dynamRelat.trackerRep.representedCreature.creatureTemplate.type;
            Creature other = dynamRelat.trackerRep.representedCreature.realizedCreature;
            YellowAI yAI = lizAI.yellowAI;
            bool otherIsFangedKind = otherType == CreatureTemplateType.Fanged || otherType == CreatureTemplateType.Greatfanged;
            bool otherIsFanged = otherType == CreatureTemplateType.Fanged;
            bool otherIsGreat = otherType == CreatureTemplateType.Greatfanged;

            if (lizType == CreatureTemplateType.Fanged)
            {
                // `other` is null when the represented creature is not realized. The type tests
                // then fail and the code falls through.
                if (other is Lizard && !otherIsFangedKind)
                {
                    if (otherType == MoreSlugcats.MoreSlugcatsEnums.CreatureTemplateType.ZoopLizard || otherType == CreatureTemplate.Type.BlueLizard)
                    {
                        // Zoop and blue lizards become prey once the pack's communicating passes
                        // 4. Below that they are rivals unless stunned.
                        if (yAI.communicating > 4)
                        {
                            if (other.Stunned || other.dead)
                                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.4f);
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.4f);
                        }
                        if (!other.Stunned)
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.AgressiveRival, 0.2f);
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.4f);
                    }
                    // Any other non-fanged lizard is only attacked when stunned and the pack is
                    // communicating above 6. Without that, the relationship falls through to the
                    // checks below and finally to vanilla.
                    if (yAI.communicating > 6)
                    {
                        if (other.Stunned)
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.5f);
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.AgressiveRival, 0.2f);
                    }
                }
                if (other is Player && otherType == CreatureTemplate.Type.Slugcat)
                {
                    if (dynamRelat.state != null)
                    {
                        var trackState = dynamRelat.state as LizardAI.LizardTrackState;
                        if (dynamRelat.trackerRep.VisualContact && other != null)
                        {
                            // The spear and mask flags are rebuilt from scratch only while the
                            // player is in sight. Out of sight, the last seen state is kept.
                            trackState.spear = false;
                            trackState.vultureMask = 0;
                            if (other.grasps != null)
                            {
                                for (int i = 0; i < other.grasps.Length; i++)
                                {
                                    if (other.grasps[i] != null)
                                    {
                                        if (other.grasps[i].grabbed is Spear)
                                            trackState.spear = true;
                                        else if (other.grasps[i].grabbed is VultureMask mask)
                                            trackState.vultureMask = Math.Max(trackState.vultureMask, mask.King ? 2 : 1);
                                    }
                                }
                            }
                        }
                        if (trackState.vultureMask > 0)
                        {
                            // A king mask gives 1200 sightings of tolerance and a normal one 700.
                            // The counter grows by one per relationship update while a mask is
                            // seen.
                            int maskTolerance = trackState.vultureMask == 2 ? 1200 : 700;
                            if (lizAI.usedToVultureMask < maskTolerance)
                            {
                                lizAI.usedToVultureMask++;
                                // A strongly communicating pack overrides mask fear. vultureMask
                                // is at most 2 here, so the "< 3" test always holds and only the
                                // communicating level decides.
                                if (yAI.communicating > 10 && trackState.vultureMask < 3)
                                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.8f);
                                // Mathf.InverseLerp(maskTolerance, 600, used) clamps to 1 while
                                // used is below 600. Fear therefore stays full for the first 600
                                // sightings, then fades to 0 at the tolerance. Example: normal
                                // mask, used = 650 → 0.5 × 0.6 = 0.3.
                                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Afraid, Mathf.InverseLerp(maskTolerance, 600f, lizAI.usedToVultureMask) * (trackState.vultureMask == 2 ? 0.9f : 0.6f));
                            }
                        }
                        if (trackState.spear && yAI.communicating <= 0)
                        {
                            // The lizard only avoids the spear-holder when the player is at least
                            // 280 units away; otherwise it hunts.
                            if (Vector2.Distance(yAI.lizard.mainBodyChunk.pos, other.mainBodyChunk.pos) >= 280f)
                                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.StayOutOfWay, 0.6f);
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.4f);
                        }
                    }
                    float likeOfPlayer = lizAI.LikeOfPlayer(dynamRelat.trackerRep);
                    // In co-op with friendly lizards on, the friendliest living player sets the
                    // liking for all players.
                    if (ModManager.CoopAvailable && RWCustom.Custom.rainWorld.options.friendlyLizards)
                    {
                        foreach (AbstractCreature player in lizAI.lizard.abstractCreature.world.game.NonPermaDeadPlayers)
                        {
                            Tracker.CreatureRepresentation playerRep = lizAI.tracker.RepresentationForCreature(player, false);
                            likeOfPlayer = Mathf.Max(lizAI.LikeOfPlayer(playerRep), likeOfPlayer);
                        }
                    }
                    if (likeOfPlayer < 0.5f)
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, Mathf.Pow(Mathf.InverseLerp(0.5f, -1f, likeOfPlayer), lizAI.lizard.lizardParams.aggressionCurveExponent));
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Pack, 0.6f);
                }
                if (other is BigSpider)
                {
                    // Each prey type has its own communication threshold: big spiders above 2,
                    // drop bugs above 1, vultures above 10. Below it the lizard is afraid unless
                    // the prey is stunned.
                    if (yAI.communicating > 2)
                    {
                        if (other.Stunned || other.dead)
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.8f);
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.8f);
                    }
                    if (!other.Stunned)
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Afraid, 0.77f);
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.8f);
                }
                if (other is DropBug)
                {
                    if (yAI.communicating > 1)
                    {
                        if (other.Stunned || other.dead)
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.73f);
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.8f);
                    }
                    if (!other.Stunned)
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Afraid, 0.7f);
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.73f);
                }
                if (other is Vulture)
                {
                    if (yAI.communicating > 10)
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.8f);
                    if (!other.Stunned)
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Afraid, 0.9f);
                    // A stunned vulture is attacked even without pack communication.
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.88f);
                }
            }

            if (lizType == CreatureTemplateType.Greatfanged)
            {
                if (other is Lizard)
                {
                    if (!otherIsFanged && !otherIsGreat)
                    {
                        // Dead non-fanged lizards are food for the Greatfanged. Living yellow and
                        // black lizards are rivals until stunned. Other living lizards fall
                        // through to vanilla.
                        if (other.dead)
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.2f);
                        if (otherType == CreatureTemplate.Type.YellowLizard || otherType == CreatureTemplate.Type.BlackLizard)
                        {
                            if (!other.Stunned)
                                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.AgressiveRival, 0.4f);
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.4f);
                        }
                    }
                    else if (otherIsGreat)
                    {
                        // Another Greatfanged on the same exact coordinate counts as pack;
                        // anywhere else it is a strong rival. The coordinate comparison changes as
                        // both move.
                        if (yAI.lizard.coord == other.coord)
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Pack, 0.2f);
                        if (yAI.lizard.coord != other.coord)
                            return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.AgressiveRival, 0.8f);
                    }
                }
                if (other is Centipede && other.dead)
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, 0.2f);
                if (other is Player && otherType == CreatureTemplate.Type.Slugcat)
                {
                    if (dynamRelat.state != null)
                    {
                        var trackState = dynamRelat.state as LizardAI.LizardTrackState;
                        if (dynamRelat.trackerRep.VisualContact && other != null)
                        {
                            trackState.spear = false;
                            trackState.vultureMask = 0;
                            if (other.grasps != null)
                            {
                                for (int i = 0; i < other.grasps.Length; i++)
                                {
                                    if (other.grasps[i] != null)
                                    {
                                        if (other.grasps[i].grabbed is Spear)
                                            trackState.spear = true;
                                        else if (other.grasps[i].grabbed is VultureMask mask)
                                            trackState.vultureMask = Math.Max(trackState.vultureMask, mask.King ? 2 : 1);
                                    }
                                }
                            }
                        }
                        if (trackState.vultureMask > 0)
                        {
                            int maskTolerance = trackState.vultureMask == 2 ? 1200 : 700;
                            if (lizAI.usedToVultureMask < maskTolerance)
                            {
                                lizAI.usedToVultureMask++;
                                // Only a king mask (vultureMask 2) can scare the Greatfanged. A
                                // normal mask is answered with an attack while the tolerance
                                // lasts.
                                if (trackState.vultureMask < 2)
                                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Attacks, 0.8f);
                                // Same fade as the Fanged branch: full fear until 600 sightings,
                                // falling to 0 at 700 (normal mask) or 1200 (king mask). Example:
                                // king mask, used = 900 → 0.5 × 0.9 = 0.45.
                                return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Afraid, Mathf.InverseLerp(maskTolerance, 600f, lizAI.usedToVultureMask) * (trackState.vultureMask == 2 ? 0.9f : 0.6f));
                            }
                        }
                    }
                    float likeOfPlayer = lizAI.LikeOfPlayer(dynamRelat.trackerRep);
                    if (ModManager.CoopAvailable && RWCustom.Custom.rainWorld.options.friendlyLizards)
                    {
                        foreach (AbstractCreature player in lizAI.lizard.abstractCreature.world.game.NonPermaDeadPlayers)
                        {
                            Tracker.CreatureRepresentation playerRep = lizAI.tracker.RepresentationForCreature(player, false);
                            likeOfPlayer = Mathf.Max(lizAI.LikeOfPlayer(playerRep), likeOfPlayer);
                        }
                    }
                    if (likeOfPlayer < 0.5f)
                        return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Eats, Mathf.Pow(Mathf.InverseLerp(0.5f, -1f, likeOfPlayer), lizAI.lizard.lizardParams.aggressionCurveExponent));
                    return new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Pack, 0.9f);
                }
            }
            // Every creature not handled above, and every lizard type other than the two breeds,
            // keeps the vanilla relationship.
            return orig(lizAI, dynamRelat);
        }

        // Shocking bites that stun and paralise the bitten creature.
        private static void Paralisisbite(On.Lizard.orig_Bite orig, Lizard self, BodyChunk chunk)
        {
            // Vanilla bite damage and grabbing happen first; the shock is added on top.
            orig(self, chunk);
            if (self.Template.type == CreatureTemplateType.Greatfanged)
            {
                if (self.graphicsModule != null)
                {
                    self.room.AddObject(new Spark(self.mainBodyChunk.pos, RWCustom.Custom.RNV() * Mathf.Lerp(4f, 14f, UnityEngine.Random.value), new Color(0.7f, 0.7f, 0f), null, 8, 14));
                }
                if (chunk != null && chunk.owner is Creature bitten)
                {
                    // A creature lighter than half the biter's total mass gets the long stun.
                    // Example: a lizard of mass 4.2 fully paralyses prey under 2.1 and only
                    // briefly stuns heavier ones.
                    if (chunk.owner.TotalMass < self.TotalMass / 2f)
                    {
                        self.room.PlaySound(SoundID.Centipede_Shock, self.mainBodyChunk.pos);
                        bitten.Stun(400);
                        // mainBodyChunk.rad is used as the Lerp t, and Mathf.Lerp clamps it to
                        // 0..1. The spasm therefore lasts between 70 and 120 frames.
                        self.room.AddObject(new CreatureSpasmer(bitten, true, (int)Mathf.Lerp(70f, 120f, self.mainBodyChunk.rad)));
                        bitten.LoseAllGrasps();
                    }
                    else
                    {
                        self.room.PlaySound(SoundID.Centipede_Shock, self.mainBodyChunk.pos);
                        bitten.Stun(40);
                        self.room.AddObject(new CreatureSpasmer(bitten, true, (int)Mathf.Lerp(70f, 120f, self.mainBodyChunk.rad)));
                        bitten.LoseAllGrasps();
                    }
                }
            }
            if (self.Template.type == CreatureTemplateType.Fanged)
            {
                // The Fanged plays the shock sound on every bite, even a missed one with a null
                // chunk. The Greatfanged only plays it when a creature is hit.
                self.room.PlaySound(SoundID.Centipede_Shock, self.mainBodyChunk.pos);
                if (self.graphicsModule != null)
                {
                    self.room.AddObject(new Spark(self.mainBodyChunk.pos, RWCustom.Custom.RNV() * Mathf.Lerp(4f, 14f, UnityEngine.Random.value), new Color(0.7f, 0.7f, 0f), null, 8, 14));
                }
                if (chunk != null && chunk.owner is Creature bitten)
                {
                    if (chunk.owner.TotalMass < self.TotalMass / 2f)
                    {
                        bitten.Stun(350);
                        self.room.AddObject(new CreatureSpasmer(bitten, true, (int)Mathf.Lerp(70f, 120f, self.mainBodyChunk.rad)));
                        bitten.LoseAllGrasps();
                        return;
                    }
                    bitten.Stun(35);
                    // The spasm for heavy prey lasts exactly as long as the stun just applied, and
                    // the bitten creature keeps its grasps.
                    self.room.AddObject(new CreatureSpasmer(bitten, false, bitten.stun));
                }
            }
        }

        // The spit of the Great Fanged Lizard shocks the creature it sticks to, once.
        private static void ParaliticSpit(On.LizardSpit.orig_Update orig, LizardSpit self, bool eu)
        {
            orig(self, eu);
            if (self.lizard.Template.type == CreatureTemplateType.Greatfanged)
            {
                // The first update of each Greatfanged spit only registers its state. The shock
                // check starts on the following frame.
                if (!ShockSpit.TryGetValue(self, out var spit))
                {
                    ShockSpit.Add(self, new ParalisisSpit());
                    return;
                }
                // Shocks once per spit: the spit must be stuck, in the same room, within the chunk
                // radius plus 40, and not yet falling off. Shocked then stays true for the life of
                // that spit.
                if (self.stickChunk != null && self.stickChunk.owner.room == self.room && RWCustom.Custom.DistLess(self.stickChunk.pos, self.pos, self.stickChunk.rad + 40f) && self.fallOff > 0 && !spit.Shocked)
                {
                    spit.Shocked = true;
                    self.room.PlaySound(SoundID.Centipede_Shock, self.pos);
                    self.room.AddObject(new Spark(self.pos, RWCustom.Custom.RNV() * Mathf.Lerp(4f, 14f, UnityEngine.Random.value), new Color(0.7f, 0.7f, 0f), null, 8, 14));
                    // Jitters the spit and every chunk of the stuck object by up to 6 units in a
                    // random direction, as the visible jolt of the shock.
                    self.vel += RWCustom.Custom.RNV() * 6f * UnityEngine.Random.value;
                    self.pos += RWCustom.Custom.RNV() * 6f * UnityEngine.Random.value;
                    PhysicalObject stuckTo = self.stickChunk.owner;
                    for (int i = 0; i < stuckTo.bodyChunks.Length; i++)
                    {
                        stuckTo.bodyChunks[i].vel += RWCustom.Custom.RNV() * 6f * UnityEngine.Random.value;
                        stuckTo.bodyChunks[i].pos += RWCustom.Custom.RNV() * 6f * UnityEngine.Random.value;
                    }
                    if (stuckTo is Creature creature)
                    {
                        creature.Stun(50);
                        self.room.AddObject(new CreatureSpasmer(creature, false, creature.stun));
                        creature.LoseAllGrasps();
                    }
                }
            }
        }

        // Spit routine of the Great Fanged Lizard, shooting a paralisis spit at the aimed position.
        public static void SpitParalisis(this Lizard self)
        {
            // The lizard cannot spit fully submerged, while holding something in its first grasp,
            // outside a room, or without a spit tracker. Only the Greatfanged gets one in the
            // LizardAI constructor hook.
            if (self.Submersion >= 1f)
                return;
            Creature.Grasp[] grasps = self.grasps;
            if (grasps != null && grasps.Length != 0 && self.grasps[0] != null)
                return;
            Room room = self.room;
            if (room == null)
                return;
            LizardAI.LizardSpitTracker spitAI = self.AI?.redSpitAI;
            if (spitAI == null)
                return;

            self.bodyWiggleCounter = 0;
            // Opens the jaw by 0.2 per frame, kept within 0..1.
            self.JawOpen = Mathf.Clamp(self.JawOpen + 0.2f, 0f, 1f);
            bool controlled = self.safariControlled;
            if (!spitAI.spitting && !controlled)
            {
                // Once the AI stops wanting to spit, the animation is left at once unless the
                // lizard is player-controlled.
                self.EnterAnimation(Lizard.Animation.Standard, true);
                return;
            }
            Vector2? aimPos = spitAI.AimPos();
            if (!aimPos.HasValue)
                return;

            Vector2 target = aimPos.Value;
            BodyChunk mainChunk = self.mainBodyChunk;
            BodyChunk middleChunk = self.bodyChunks[1];
            BodyChunk headChunk = self.bodyChunks[0];
            BodyChunk tailChunk = self.bodyChunks[2];
            if (spitAI.AtSpitPos)
            {
                Vector2 spitFrom = room.MiddleOfTile(spitAI.spitFromPos);
                // Pulls the head end toward a point one body-connection length back from the spit
                // tile, along the line to the target. The pull is clamped to 10 and divided by
                // 500, so it adds at most 0.02 velocity per frame.
                mainChunk.vel += Vector2.ClampMagnitude(spitFrom - RWCustom.Custom.DirVec(spitFrom, target) * self.bodyChunkConnections[0].distance - mainChunk.pos, 10f) / 500f;
                middleChunk.vel += Vector2.ClampMagnitude(spitFrom - middleChunk.pos, 10f) / 500f;
            }
            // The lean toward the target only applies where the AI sees no unpleasant fall risk.
            // Its strength scales with how many legs are gripping.
            if (!self.AI.UnpleasantFallRisk(room.GetTilePosition(mainChunk.pos)))
            {
                Vector2 pull = RWCustom.Custom.DirVec(mainChunk.pos, target) * self.LegsGripping * 0.02f;
                mainChunk.vel += pull * 2f;
                middleChunk.vel -= pull;
                tailChunk.vel -= pull;
            }
            // Fires only once the tracker delay has run out. The Update hook sets it to 14 on
            // entering the animation, and each shot resets it to 27.
            if (spitAI.delay < 1)
            {
                Vector2 headDir = RWCustom.Custom.DirVec(middleChunk.pos, headChunk.pos);
                Vector2 mouthPos = headChunk.pos + headDir * 10f;
                Vector2 spitDir = RWCustom.Custom.DirVec(mouthPos, target);
                // A dot product above 0.3 means the target lies within about 72.5° of where the
                // head points. A player-controlled lizard always fires.
                if (Vector2.Dot(spitDir, headDir) > 0.3f || controlled)
                {
                    if (controlled)
                    {
                        self.EnterAnimation(Lizard.Animation.Standard, true);
                        self.LoseAllGrasps();
                    }
                    room.PlaySound(SoundID.Slugcat_Regurgitate_Item, mouthPos, 1.6f, 1.2f);
                    // Launches the paralysis spit at 28 units per frame along spitDir from 10
                    // units ahead of the head.
                    room.AddObject(new LizardParalisisSpit(mouthPos, spitDir * 28f, self));
                    spitAI.delay = 27;
                    // Small recoil pushes the tail and middle back, opposite to the shot.
                    tailChunk.pos -= spitDir * 0.01f;
                    middleChunk.pos -= spitDir * 0.005f;
                    tailChunk.vel -= spitDir * 0.0025f;
                    middleChunk.vel -= spitDir * 0.00125f;
                    self.JawOpen = 0.9f;
                }
            }
        }

        /// <summary>
        /// Keyed weakly by the spit object, so each entry is dropped when its spit is collected. No
        /// cleanup is needed.
        /// </summary>
        public static readonly ConditionalWeakTable<LizardSpit, ParalisisSpit> ShockSpit = new();
        public class ParalisisSpit
        {
            /// <summary>
            /// Set once, when the spit has delivered its shock.
            /// </summary>
            public bool Shocked;
        }

        internal class LizardParalisisSpit : LizardSpit
        {
            internal LizardParalisisSpit(Vector2 pos, Vector2 vel, Lizard lizard) : base(pos, vel, lizard)
            {
                // Starts the spit with full mass remaining.
                massLeft = 1f;
            }
        }

        internal static void Dispose()
        {
            // Releases the flicker table. Nothing here recreates it.
            s_commFlicker = null;
        }

        #region Helpers
        /// <summary>
        /// True only for the Greatfanged type.
        /// </summary>
        public static bool IsGreat(this Lizard self) { return self.Template.type == CreatureTemplateType.Greatfanged; }

        /// <summary>
        /// True only for the Fanged type.
        /// </summary>
        public static bool IsFanged(this Lizard self) { return self.Template.type == CreatureTemplateType.Fanged; }


        /// <summary>
        /// Per-YellowAI flicker and leader state, held weakly so it disappears with the AI. After
        /// Dispose, the table is null and the lookups in the hooks above have nothing to read.
        /// </summary>
        [AllowNull]
        private static ConditionalWeakTable<YellowAI, Backup> s_commFlicker = new();
        /// <summary>
        /// Mirrors the vanilla commFlicker with its own rise/fall state, so the two breeds can
        /// pulse and mark leaders without altering the vanilla yellow fields.
        /// </summary>
        public sealed class Backup
        {

            public float lastFlicker = 0;
            public float currentFlicker = 0;
            public bool increase = false;
            public bool packLeader = false;
        }
        #endregion

    }

}
