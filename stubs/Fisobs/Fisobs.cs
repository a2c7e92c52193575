// Stand-in for the Fisobs creature library: critobs registered as content, joined into the game through its hooks.
using System.Collections.Generic;
using System.Linq;
using Fisobs.Creatures;
using Fisobs.Sandbox;
using UnityEngine;

namespace Fisobs.Core
{
    public interface IContent
    {
    }

    public static class Content
    {
        /// <summary>
        /// Only critobs are registered in this stub and other content is skipped, whereas Fisobs
        /// also registers item content through its own registry.
        /// </summary>
        public static void Register(params IContent[] content)
        {
            foreach (var critob in content.OfType<Critob>())
                CritobRegistry.Add(critob);
        }
    }

    /// <summary>
    /// Icon declares nothing in this stub, whereas Fisobs' Icon declares the sprite name, sprite
    /// color and data that each icon supplies.
    /// </summary>
    public abstract class Icon
    {
    }

    public sealed class SimpleIcon : Icon
    {
        public SimpleIcon(string elementName, Color color)
        {
            ElementName = elementName;
            Color = color;
        }

        public string ElementName { get; }

        public Color Color { get; }
    }
}

namespace Fisobs.Sandbox
{
    public readonly struct KillScore
    {
        /// <summary>The kill score of each registered unlock.</summary>
        public static readonly Dictionary<MultiplayerUnlocks.SandboxUnlockID, KillScore> Registered = new();

        private KillScore(int value)
        {
            Value = value;
        }

        public int Value { get; }

        /// <summary>A default score that the player may change in the arena's settings.</summary>
        public static KillScore Configurable(int value) => new(value);
    }

    public readonly struct SandboxPerformanceCost
    {
        public SandboxPerformanceCost(float linear, float exponential)
        {
            Linear = linear;
            Exponential = exponential;
        }

        public float Linear { get; }

        public float Exponential { get; }
    }
}

namespace Fisobs.Creatures
{
    public abstract class Critob : Core.IContent
    {
        protected Critob(CreatureTemplate.Type type)
        {
            Type = type;
        }

        public CreatureTemplate.Type Type { get; }

        public Core.Icon Icon { get; set; }

        public float LoadedPerformanceCost { get; set; }

        public SandboxPerformanceCost SandboxPerformanceCost { get; set; }

        /// <summary>Puts the unlock into the arena's creature unlocks with its kill score.</summary>
        protected void RegisterUnlock(KillScore killScore, MultiplayerUnlocks.SandboxUnlockID type)
        {
            MultiplayerUnlocks.CreatureUnlockList.Add(type);
            KillScore.Registered[type] = killScore;
        }

        public abstract int ExpeditionScore();

        public abstract Color DevtoolsMapColor(AbstractCreature acrit);

        public abstract string DevtoolsMapName(AbstractCreature acrit);

        public abstract IEnumerable<string> WorldFileAliases();

        public abstract IEnumerable<DevInterface.RoomAttractivenessPanel.Category> DevtoolsRoomAttraction();

        public abstract CreatureTemplate CreateTemplate();

        public abstract void EstablishRelationships();

        public abstract ArtificialIntelligence CreateRealizedAI(AbstractCreature acrit);

        public abstract Creature CreateRealizedCreature(AbstractCreature acrit);

        public abstract CreatureState CreateState(AbstractCreature acrit);

        public abstract void LoadResources(RainWorld rainWorld);

        public abstract CreatureTemplate.Type ArenaFallback();
    }

    /// <summary>
    /// Writes a critob's stances into the templates of the static world: its own stance toward others, or, for
    /// EatenBy, FearedBy and IgnoredBy, the other's stance toward it. A later call for the same pair wins.
    /// </summary>
    public sealed class Relationships
    {
        private readonly CreatureTemplate.Type type;

        public Relationships(CreatureTemplate.Type type)
        {
            this.type = type;
        }

        public void Ignores(CreatureTemplate.Type other) => Set(type, other, CreatureTemplate.Relationship.Type.Ignores, 0f);

        public void Eats(CreatureTemplate.Type other, float intensity) => Set(type, other, CreatureTemplate.Relationship.Type.Eats, intensity);

        public void Fears(CreatureTemplate.Type other, float intensity) => Set(type, other, CreatureTemplate.Relationship.Type.Afraid, intensity);

        public void Attacks(CreatureTemplate.Type other, float intensity) => Set(type, other, CreatureTemplate.Relationship.Type.Attacks, intensity);

        public void Rivals(CreatureTemplate.Type other, float intensity) => Set(type, other, CreatureTemplate.Relationship.Type.AgressiveRival, intensity);

        public void IntimidatedBy(CreatureTemplate.Type other, float intensity) => Set(type, other, CreatureTemplate.Relationship.Type.Uncomfortable, intensity);

        public void IsInPack(CreatureTemplate.Type other, float intensity) => Set(type, other, CreatureTemplate.Relationship.Type.Pack, intensity);

        public void HasDynamicRelationship(CreatureTemplate.Type other, float intensity) => Set(type, other, CreatureTemplate.Relationship.Type.SocialDependent, intensity);

        public void EatenBy(CreatureTemplate.Type other, float intensity) => Set(other, type, CreatureTemplate.Relationship.Type.Eats, intensity);

        public void FearedBy(CreatureTemplate.Type other, float intensity) => Set(other, type, CreatureTemplate.Relationship.Type.Afraid, intensity);

        public void IgnoredBy(CreatureTemplate.Type other) => Set(other, type, CreatureTemplate.Relationship.Type.Ignores, 0f);

        private static void Set(CreatureTemplate.Type from, CreatureTemplate.Type to, CreatureTemplate.Relationship.Type relationship, float intensity) =>
            StaticWorld.GetCreatureTemplate(from).relationships[to] = new CreatureTemplate.Relationship(relationship, intensity);
    }

    /// <summary>The registered critobs, and the hooks through which the game builds, realizes and names their creatures.</summary>
    public static class CritobRegistry
    {
        private static readonly Dictionary<CreatureTemplate.Type, Critob> critobs = new();

        public static bool TryGet(CreatureTemplate.Type type, out Critob critob) => critobs.TryGetValue(type, out critob);

        internal static void Add(Critob critob)
        {
            if (critobs.Count == 0)
                Apply();
            critobs[critob.Type] = critob;
        }

        private static void Apply()
        {
            On.StaticWorld.InitStaticWorld += orig =>
            {
                orig();
                foreach (var critob in critobs.Values)
                    StaticWorld.creatureTemplates[critob.Type] = critob.CreateTemplate();
                foreach (var critob in critobs.Values)
                    critob.EstablishRelationships();
            };
            On.AbstractCreature.ctor += (orig, self, world, creatureTemplate, pos) =>
            {
                orig(self, world, creatureTemplate, pos);
                if (TryGet(creatureTemplate.type, out var critob))
                    self.state = critob.CreateState(self);
            };
            On.AbstractCreature.Realize += (orig, self) =>
            {
                if (!TryGet(self.creatureTemplate.type, out var critob))
                {
                    orig(self);
                    return;
                }
                self.realizedCreature = critob.CreateRealizedCreature(self);
                self.InitiateAI();
            };
            On.AbstractCreature.InitiateAI += (orig, self) =>
            {
                if (TryGet(self.creatureTemplate.type, out var critob) && self.abstractAI != null)
                    self.abstractAI.RealAI = critob.CreateRealizedAI(self);
                else
                    orig(self);
            };
            On.WorldLoader.CreatureTypeFromString += (orig, s) => critobs.Values.FirstOrDefault(c => c.WorldFileAliases().Contains(s))?.Type ?? orig(s);
            On.RainWorld.OnModsInit += (orig, self) =>
            {
                orig(self);
                foreach (var critob in critobs.Values)
                    critob.LoadResources(self);
            };
        }
    }
}
