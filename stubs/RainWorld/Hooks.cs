// Stand-in for the HookGen surface over the game: On.<Type> hook events and IL.<Type> rewrite events, each method's hooks in a HookList.
using MonoMod.Cil;
using MonoMod.RuntimeDetour;

namespace On
{
    public static class RainWorld
    {
        public delegate void orig_OnModsInit(global::RainWorld self);
        public delegate void hook_OnModsInit(orig_OnModsInit orig, global::RainWorld self);
        internal static readonly HookList<orig_OnModsInit> OnModsInitHooks = new(typeof(global::RainWorld), "orig_OnModsInit");
        public static event hook_OnModsInit OnModsInit { add => OnModsInitHooks.Add(value); remove => OnModsInitHooks.Remove(value); }

        public delegate void orig_UnloadResources(global::RainWorld self);
        public delegate void hook_UnloadResources(orig_UnloadResources orig, global::RainWorld self);
        internal static readonly HookList<orig_UnloadResources> UnloadResourcesHooks = new(typeof(global::RainWorld), "orig_UnloadResources");
        public static event hook_UnloadResources UnloadResources { add => UnloadResourcesHooks.Add(value); remove => UnloadResourcesHooks.Remove(value); }

        public delegate void orig_OnModsDisabled(global::RainWorld self, global::ModManager.Mod[] newlyDisabledMods);
        public delegate void hook_OnModsDisabled(orig_OnModsDisabled orig, global::RainWorld self, global::ModManager.Mod[] newlyDisabledMods);
        internal static readonly HookList<orig_OnModsDisabled> OnModsDisabledHooks = new(typeof(global::RainWorld), "orig_OnModsDisabled");
        public static event hook_OnModsDisabled OnModsDisabled { add => OnModsDisabledHooks.Add(value); remove => OnModsDisabledHooks.Remove(value); }
    }

    public static class StaticWorld
    {
        public delegate void orig_InitStaticWorld();
        public delegate void hook_InitStaticWorld(orig_InitStaticWorld orig);
        internal static readonly HookList<orig_InitStaticWorld> InitStaticWorldHooks = new(typeof(global::StaticWorld), "orig_InitStaticWorld");
        public static event hook_InitStaticWorld InitStaticWorld { add => InitStaticWorldHooks.Add(value); remove => InitStaticWorldHooks.Remove(value); }
    }

    public static class AbstractCreature
    {
        public delegate void orig_ctor(global::AbstractCreature self, global::World world, global::CreatureTemplate creatureTemplate, global::WorldCoordinate pos);
        public delegate void hook_ctor(orig_ctor orig, global::AbstractCreature self, global::World world, global::CreatureTemplate creatureTemplate, global::WorldCoordinate pos);
        internal static readonly HookList<orig_ctor> ctorHooks = new(typeof(global::AbstractCreature), "orig_ctor");
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }

        public delegate void orig_Realize(global::AbstractCreature self);
        public delegate void hook_Realize(orig_Realize orig, global::AbstractCreature self);
        internal static readonly HookList<orig_Realize> RealizeHooks = new(typeof(global::AbstractCreature), "orig_Realize");
        public static event hook_Realize Realize { add => RealizeHooks.Add(value); remove => RealizeHooks.Remove(value); }

        public delegate void orig_InitiateAI(global::AbstractCreature self);
        public delegate void hook_InitiateAI(orig_InitiateAI orig, global::AbstractCreature self);
        internal static readonly HookList<orig_InitiateAI> InitiateAIHooks = new(typeof(global::AbstractCreature), "orig_InitiateAI");
        public static event hook_InitiateAI InitiateAI { add => InitiateAIHooks.Add(value); remove => InitiateAIHooks.Remove(value); }
    }

    public static class WorldLoader
    {
        public delegate global::CreatureTemplate.Type orig_CreatureTypeFromString(string s);
        public delegate global::CreatureTemplate.Type hook_CreatureTypeFromString(orig_CreatureTypeFromString orig, string s);
        internal static readonly HookList<orig_CreatureTypeFromString> CreatureTypeFromStringHooks = new(typeof(global::WorldLoader), "orig_CreatureTypeFromString");
        public static event hook_CreatureTypeFromString CreatureTypeFromString { add => CreatureTypeFromStringHooks.Add(value); remove => CreatureTypeFromStringHooks.Remove(value); }
    }

    public static class LizardBreeds
    {
        public delegate global::CreatureTemplate orig_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate(global::CreatureTemplate.Type type, global::CreatureTemplate lizardAncestor, global::CreatureTemplate pinkTemplate, global::CreatureTemplate blueTemplate, global::CreatureTemplate greenTemplate);
        public delegate global::CreatureTemplate hook_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate(orig_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate orig, global::CreatureTemplate.Type type, global::CreatureTemplate lizardAncestor, global::CreatureTemplate pinkTemplate, global::CreatureTemplate blueTemplate, global::CreatureTemplate greenTemplate);
        internal static readonly HookList<orig_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate> BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplateHooks = new(typeof(global::LizardBreeds), "orig_BreedTemplate");
        public static event hook_BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplate { add => BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplateHooks.Add(value); remove => BreedTemplate_Type_CreatureTemplate_CreatureTemplate_CreatureTemplate_CreatureTemplateHooks.Remove(value); }
    }

    public static class OverseerAbstractAI
    {
        /// <summary>
        /// Unlike HookGen, which gives every hookable method an On event, this stub gives
        /// HowInterestingIsCreature only the orig delegate and its list, with no hook delegate or
        /// On event. It can be hooked only through IL.OverseerAbstractAI.HowInterestingIsCreature.
        /// </summary>
        public delegate float orig_HowInterestingIsCreature(global::OverseerAbstractAI self, global::AbstractCreature testCrit);
        internal static readonly HookList<orig_HowInterestingIsCreature> HowInterestingIsCreatureHooks = new(typeof(global::OverseerAbstractAI), "orig_HowInterestingIsCreature");
    }

    public static class Lizard
    {
        public delegate void orig_ctor(global::Lizard self, global::AbstractCreature abstractCreature, global::World world);
        public delegate void hook_ctor(orig_ctor orig, global::Lizard self, global::AbstractCreature abstractCreature, global::World world);
        internal static readonly HookList<orig_ctor> ctorHooks = new(typeof(global::Lizard), "orig_ctor");
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }

        /// <summary>
        /// Unlike HookGen, this stub declares no hook delegate or On event for EnterAnimation, so
        /// it can be hooked only through IL.Lizard.EnterAnimation.
        /// </summary>
        public delegate void orig_EnterAnimation(global::Lizard self, global::Lizard.Animation newAnimation, bool forceAnimationChange);
        internal static readonly HookList<orig_EnterAnimation> EnterAnimationHooks = new(typeof(global::Lizard), "orig_EnterAnimation");

        /// <summary>
        /// Unlike HookGen, this stub declares no hook delegate or On event for ActAnimation, so it
        /// can be hooked only through IL.Lizard.ActAnimation.
        /// </summary>
        public delegate void orig_ActAnimation(global::Lizard self);
        internal static readonly HookList<orig_ActAnimation> ActAnimationHooks = new(typeof(global::Lizard), "orig_ActAnimation");

        public delegate void orig_Bite(global::Lizard self, global::BodyChunk chunk);
        public delegate void hook_Bite(orig_Bite orig, global::Lizard self, global::BodyChunk chunk);
        internal static readonly HookList<orig_Bite> BiteHooks = new(typeof(global::Lizard), "orig_Bite");
        public static event hook_Bite Bite { add => BiteHooks.Add(value); remove => BiteHooks.Remove(value); }
    }

    public static class LizardVoice
    {
        public delegate global::SoundID orig_GetMyVoiceTrigger(global::LizardVoice self);
        public delegate global::SoundID hook_GetMyVoiceTrigger(orig_GetMyVoiceTrigger orig, global::LizardVoice self);
        internal static readonly HookList<orig_GetMyVoiceTrigger> GetMyVoiceTriggerHooks = new(typeof(global::LizardVoice), "orig_GetMyVoiceTrigger");
        public static event hook_GetMyVoiceTrigger GetMyVoiceTrigger { add => GetMyVoiceTriggerHooks.Add(value); remove => GetMyVoiceTriggerHooks.Remove(value); }
    }

    public static class LizardAI
    {
        public delegate void orig_ctor(global::LizardAI self, global::AbstractCreature creature, global::World world);
        public delegate void hook_ctor(orig_ctor orig, global::LizardAI self, global::AbstractCreature creature, global::World world);
        internal static readonly HookList<orig_ctor> ctorHooks = new(typeof(global::LizardAI), "orig_ctor");
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }

        public delegate void orig_Update(global::LizardAI self);
        public delegate void hook_Update(orig_Update orig, global::LizardAI self);
        internal static readonly HookList<orig_Update> UpdateHooks = new(typeof(global::LizardAI), "orig_Update");
        public static event hook_Update Update { add => UpdateHooks.Add(value); remove => UpdateHooks.Remove(value); }

        public delegate void orig_NewRoom(global::LizardAI self, global::Room room);
        public delegate void hook_NewRoom(orig_NewRoom orig, global::LizardAI self, global::Room room);
        internal static readonly HookList<orig_NewRoom> NewRoomHooks = new(typeof(global::LizardAI), "orig_NewRoom");
        public static event hook_NewRoom NewRoom { add => NewRoomHooks.Add(value); remove => NewRoomHooks.Remove(value); }

        public delegate global::PathCost orig_TravelPreference(global::LizardAI self, global::MovementConnection connection, global::PathCost cost);
        public delegate global::PathCost hook_TravelPreference(orig_TravelPreference orig, global::LizardAI self, global::MovementConnection connection, global::PathCost cost);
        internal static readonly HookList<orig_TravelPreference> TravelPreferenceHooks = new(typeof(global::LizardAI), "orig_TravelPreference");
        public static event hook_TravelPreference TravelPreference { add => TravelPreferenceHooks.Add(value); remove => TravelPreferenceHooks.Remove(value); }

        public delegate global::CreatureTemplate.Relationship orig_IUseARelationshipTracker_UpdateDynamicRelationship(global::LizardAI self, global::RelationshipTracker.DynamicRelationship dRelation);
        public delegate global::CreatureTemplate.Relationship hook_IUseARelationshipTracker_UpdateDynamicRelationship(orig_IUseARelationshipTracker_UpdateDynamicRelationship orig, global::LizardAI self, global::RelationshipTracker.DynamicRelationship dRelation);
        internal static readonly HookList<orig_IUseARelationshipTracker_UpdateDynamicRelationship> IUseARelationshipTracker_UpdateDynamicRelationshipHooks = new(typeof(global::LizardAI), "orig_UpdateDynamicRelationship");
        public static event hook_IUseARelationshipTracker_UpdateDynamicRelationship IUseARelationshipTracker_UpdateDynamicRelationship { add => IUseARelationshipTracker_UpdateDynamicRelationshipHooks.Add(value); remove => IUseARelationshipTracker_UpdateDynamicRelationshipHooks.Remove(value); }
    }

    public static class YellowAI
    {
        public delegate void orig_ctor(global::YellowAI self, global::ArtificialIntelligence AI);
        public delegate void hook_ctor(orig_ctor orig, global::YellowAI self, global::ArtificialIntelligence AI);
        internal static readonly HookList<orig_ctor> ctorHooks = new(typeof(global::YellowAI), "orig_ctor");
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }

        public delegate void orig_Update(global::YellowAI self);
        public delegate void hook_Update(orig_Update orig, global::YellowAI self);
        internal static readonly HookList<orig_Update> UpdateHooks = new(typeof(global::YellowAI), "orig_Update");
        public static event hook_Update Update { add => UpdateHooks.Add(value); remove => UpdateHooks.Remove(value); }

        public delegate void orig_ConsiderOtherYellowLizard(global::YellowAI self, global::AbstractCreature otherLiz);
        public delegate void hook_ConsiderOtherYellowLizard(orig_ConsiderOtherYellowLizard orig, global::YellowAI self, global::AbstractCreature otherLiz);
        internal static readonly HookList<orig_ConsiderOtherYellowLizard> ConsiderOtherYellowLizardHooks = new(typeof(global::YellowAI), "orig_ConsiderOtherYellowLizard");
        public static event hook_ConsiderOtherYellowLizard ConsiderOtherYellowLizard { add => ConsiderOtherYellowLizardHooks.Add(value); remove => ConsiderOtherYellowLizardHooks.Remove(value); }

        public delegate void orig_PackMemberIsSeeingCreature(global::YellowAI self, global::Lizard packMember, global::Tracker.CreatureRepresentation rep);
        public delegate void hook_PackMemberIsSeeingCreature(orig_PackMemberIsSeeingCreature orig, global::YellowAI self, global::Lizard packMember, global::Tracker.CreatureRepresentation rep);
        internal static readonly HookList<orig_PackMemberIsSeeingCreature> PackMemberIsSeeingCreatureHooks = new(typeof(global::YellowAI), "orig_PackMemberIsSeeingCreature");
        public static event hook_PackMemberIsSeeingCreature PackMemberIsSeeingCreature { add => PackMemberIsSeeingCreatureHooks.Add(value); remove => PackMemberIsSeeingCreatureHooks.Remove(value); }

        public static class YellowPack
        {
            public delegate void orig_RemoveLizard_int(global::YellowAI.YellowPack self, int index);
            public delegate void hook_RemoveLizard_int(orig_RemoveLizard_int orig, global::YellowAI.YellowPack self, int index);
            internal static readonly HookList<orig_RemoveLizard_int> RemoveLizard_intHooks = new(typeof(global::YellowAI.YellowPack), "orig_RemoveLizard_int");
            public static event hook_RemoveLizard_int RemoveLizard_int { add => RemoveLizard_intHooks.Add(value); remove => RemoveLizard_intHooks.Remove(value); }

            public delegate void orig_RemoveLizard_AbstractCreature(global::YellowAI.YellowPack self, global::AbstractCreature removeLizard);
            public delegate void hook_RemoveLizard_AbstractCreature(orig_RemoveLizard_AbstractCreature orig, global::YellowAI.YellowPack self, global::AbstractCreature removeLizard);
            internal static readonly HookList<orig_RemoveLizard_AbstractCreature> RemoveLizard_AbstractCreatureHooks = new(typeof(global::YellowAI.YellowPack), "orig_RemoveLizard_AbstractCreature");
            public static event hook_RemoveLizard_AbstractCreature RemoveLizard_AbstractCreature { add => RemoveLizard_AbstractCreatureHooks.Add(value); remove => RemoveLizard_AbstractCreatureHooks.Remove(value); }

            public delegate void orig_FindLeader(global::YellowAI.YellowPack self);
            public delegate void hook_FindLeader(orig_FindLeader orig, global::YellowAI.YellowPack self);
            internal static readonly HookList<orig_FindLeader> FindLeaderHooks = new(typeof(global::YellowAI.YellowPack), "orig_FindLeader");
            public static event hook_FindLeader FindLeader { add => FindLeaderHooks.Add(value); remove => FindLeaderHooks.Remove(value); }
        }
    }

    public static class LizardGraphics
    {
        public delegate void orig_ctor(global::LizardGraphics self, global::PhysicalObject ow);
        public delegate void hook_ctor(orig_ctor orig, global::LizardGraphics self, global::PhysicalObject ow);
        internal static readonly HookList<orig_ctor> ctorHooks = new(typeof(global::LizardGraphics), "orig_ctor");
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }

        public delegate void orig_DrawSprites(global::LizardGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, float timeStacker, global::UnityEngine.Vector2 camPos);
        public delegate void hook_DrawSprites(orig_DrawSprites orig, global::LizardGraphics self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, float timeStacker, global::UnityEngine.Vector2 camPos);
        internal static readonly HookList<orig_DrawSprites> DrawSpritesHooks = new(typeof(global::LizardGraphics), "orig_DrawSprites");
        public static event hook_DrawSprites DrawSprites { add => DrawSpritesHooks.Add(value); remove => DrawSpritesHooks.Remove(value); }
    }

    public static class LizardLimb
    {
        public delegate void orig_ctor(global::LizardLimb self, global::GraphicsModule owner, global::BodyChunk connectionChunk, int num, float rad, float sfFric, float aFric, float huntSpeed, float quickness, global::LizardLimb otherLimbInPair);
        public delegate void hook_ctor(orig_ctor orig, global::LizardLimb self, global::GraphicsModule owner, global::BodyChunk connectionChunk, int num, float rad, float sfFric, float aFric, float huntSpeed, float quickness, global::LizardLimb otherLimbInPair);
        internal static readonly HookList<orig_ctor> ctorHooks = new(typeof(global::LizardLimb), "orig_ctor");
        public static event hook_ctor ctor { add => ctorHooks.Add(value); remove => ctorHooks.Remove(value); }
    }

    namespace LizardCosmetics
    {
        public static class AxolotlGills
        {
            public delegate void orig_DrawSprites(global::LizardCosmetics.AxolotlGills self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, float timeStacker, global::UnityEngine.Vector2 camPos);
            public delegate void hook_DrawSprites(orig_DrawSprites orig, global::LizardCosmetics.AxolotlGills self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, float timeStacker, global::UnityEngine.Vector2 camPos);
            internal static readonly HookList<orig_DrawSprites> DrawSpritesHooks = new(typeof(global::LizardCosmetics.AxolotlGills), "orig_DrawSprites");
            public static event hook_DrawSprites DrawSprites { add => DrawSpritesHooks.Add(value); remove => DrawSpritesHooks.Remove(value); }
        }
    }

    public static class LizardSpit
    {
        public delegate void orig_Update(global::LizardSpit self, bool eu);
        public delegate void hook_Update(orig_Update orig, global::LizardSpit self, bool eu);
        internal static readonly HookList<orig_Update> UpdateHooks = new(typeof(global::LizardSpit), "orig_Update");
        public static event hook_Update Update { add => UpdateHooks.Add(value); remove => UpdateHooks.Remove(value); }

        public delegate void orig_ApplyPalette(global::LizardSpit self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, global::RoomPalette palette);
        public delegate void hook_ApplyPalette(orig_ApplyPalette orig, global::LizardSpit self, global::RoomCamera.SpriteLeaser sLeaser, global::RoomCamera rCam, global::RoomPalette palette);
        internal static readonly HookList<orig_ApplyPalette> ApplyPaletteHooks = new(typeof(global::LizardSpit), "orig_ApplyPalette");
        public static event hook_ApplyPalette ApplyPalette { add => ApplyPaletteHooks.Add(value); remove => ApplyPaletteHooks.Remove(value); }
    }
}

namespace IL
{
    /// <summary>
    /// HookGen gives every method an IL event, but this stub has them for only four methods:
    /// HowInterestingIsCreature, YellowAI.Update, Lizard.EnterAnimation and Lizard.ActAnimation.
    /// </summary>
    public static class OverseerAbstractAI
    {
        public static event ILContext.Manipulator HowInterestingIsCreature { add => On.OverseerAbstractAI.HowInterestingIsCreatureHooks.Add(value); remove => On.OverseerAbstractAI.HowInterestingIsCreatureHooks.Remove(value); }
    }

    public static class YellowAI
    {
        public static event ILContext.Manipulator Update { add => On.YellowAI.UpdateHooks.Add(value); remove => On.YellowAI.UpdateHooks.Remove(value); }
    }

    public static class Lizard
    {
        public static event ILContext.Manipulator EnterAnimation { add => On.Lizard.EnterAnimationHooks.Add(value); remove => On.Lizard.EnterAnimationHooks.Remove(value); }

        public static event ILContext.Manipulator ActAnimation { add => On.Lizard.ActAnimationHooks.Add(value); remove => On.Lizard.ActAnimationHooks.Remove(value); }
    }
}
