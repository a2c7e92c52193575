// Stand-in for the game's creature AI: trackers, relationships, the lizard AI with its yellow-pack and spit modules.
using System.Collections.Generic;
using System.Linq;
using RWCustom;
using UnityEngine;

public class ArtificialIntelligence
{
    public AbstractCreature creature;
    public Tracker tracker;
    public List<AIModule> modules = new();

    public ArtificialIntelligence(AbstractCreature creature, World world)
    {
        this.creature = creature;
        creature.abstractAI.RealAI = this;
    }

    public void AddModule(AIModule module) => modules.Add(module);

    public virtual void Update()
    {
        foreach (var module in modules.ToArray())
            module.Update();
    }

    /// <summary>
    /// In this stub, sight is the tracker's stored flag, whereas the game's VisualContact checks
    /// whether the creature's vision reaches the chunk's position.
    /// </summary>
    public bool VisualContact(BodyChunk chunk) => tracker.RepresentationForObject(chunk.owner, false)?.VisualContact ?? false;

    /// <summary>
    /// This stub always returns false, whereas the game judges from the room's tiles whether a fall
    /// from the tile is risky.
    /// </summary>
    public bool UnpleasantFallRisk(IntVector2 tile) => false;
}

public abstract class AIModule
{
    public ArtificialIntelligence AI;

    protected AIModule(ArtificialIntelligence AI)
    {
        this.AI = AI;
    }

    public virtual void Update()
    {
    }
}

public class Tracker : AIModule
{
    internal readonly List<CreatureRepresentation> creatures = new();

    public Tracker(ArtificialIntelligence AI) : base(AI)
    {
    }

    public CreatureRepresentation RepresentationForCreature(AbstractCreature crit, bool addIfMissing)
    {
        var rep = creatures.FirstOrDefault(r => r.representedCreature == crit);
        if (rep == null && addIfMissing)
            creatures.Add(rep = new CreatureRepresentation(crit));
        return rep;
    }

    public CreatureRepresentation RepresentationForObject(PhysicalObject obj, bool AddIfMissing) => obj is Creature crit ? RepresentationForCreature(crit.abstractCreature, AddIfMissing) : null;

    /// <summary>
    /// In this stub, visual contact is never cleared once set, whereas the game's representation
    /// loses it when the creature goes out of sight.
    /// </summary>
    public void SeeCreature(AbstractCreature crit) => RepresentationForCreature(crit, true).VisualContact = true;

    public class CreatureRepresentation
    {
        public AbstractCreature representedCreature;
        public bool VisualContact;

        public CreatureRepresentation(AbstractCreature representedCreature)
        {
            this.representedCreature = representedCreature;
        }
    }
}

public interface IUseARelationshipTracker
{
    CreatureTemplate.Relationship UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation);

    RelationshipTracker.TrackedCreatureState CreateTrackedCreatureState(Tracker.CreatureRepresentation rep);
}

public class RelationshipTracker
{
    public ArtificialIntelligence AI;
    private readonly Dictionary<Tracker.CreatureRepresentation, DynamicRelationship> relationships = new();

    public RelationshipTracker(ArtificialIntelligence AI)
    {
        this.AI = AI;
    }

    /// <summary>The AI's stance toward a tracked creature, asked anew; what it tracks of the creature is kept between asks.</summary>
    public CreatureTemplate.Relationship RelationshipOf(Tracker.CreatureRepresentation rep)
    {
        var user = (IUseARelationshipTracker)AI;
        if (!relationships.TryGetValue(rep, out var relationship))
            relationships[rep] = relationship = new DynamicRelationship(rep, user.CreateTrackedCreatureState(rep));
        return user.UpdateDynamicRelationship(relationship);
    }

    public class DynamicRelationship
    {
        public Tracker.CreatureRepresentation trackerRep;
        public TrackedCreatureState state;

        public DynamicRelationship(Tracker.CreatureRepresentation trackerRep, TrackedCreatureState state)
        {
            this.trackerRep = trackerRep;
            this.state = state;
        }
    }

    public class TrackedCreatureState
    {
    }
}

public struct PathCost
{
    public float resistance;

    public PathCost(float resistance)
    {
        this.resistance = resistance;
    }
}

public struct MovementConnection
{
    public WorldCoordinate destinationCoord;

    public MovementConnection(WorldCoordinate destinationCoord)
    {
        this.destinationCoord = destinationCoord;
    }
}

public class LizardAI : ArtificialIntelligence, IUseARelationshipTracker
{
    public Lizard lizard;
    public YellowAI yellowAI;
    public LizardSpitTracker redSpitAI;
    public RelationshipTracker relationshipTracker;
    public int usedToVultureMask;

    public LizardAI(AbstractCreature creature, World world) : base(creature, world) => On.LizardAI.ctorHooks.Invoke(this, creature, world);

    private void orig_ctor(AbstractCreature creature, World world)
    {
        lizard = (Lizard)creature.realizedCreature;
        lizard.AI = this;
        AddModule(tracker = new Tracker(this));
        relationshipTracker = new RelationshipTracker(this);
        // The game also adds a LizardSpitTracker as redSpitAI for red lizards, but this stub adds
        // none.
        if (creature.creatureTemplate.type == CreatureTemplate.Type.YellowLizard)
            AddModule(yellowAI = new YellowAI(this));
    }

    public override void Update() => On.LizardAI.UpdateHooks.Invoke(this);

    private void orig_Update() => base.Update();

    public void NewRoom(Room room) => On.LizardAI.NewRoomHooks.Invoke(this, room);

    // Pathing is not simulated: nothing to reset on entering a room.
    private void orig_NewRoom(Room room)
    {
    }

    public PathCost TravelPreference(MovementConnection connection, PathCost cost) => On.LizardAI.TravelPreferenceHooks.Invoke(this, connection, cost);

    private PathCost orig_TravelPreference(MovementConnection connection, PathCost cost) => yellowAI?.TravelPreference(connection, cost) ?? cost;

    /// <summary>How much the lizard likes a player: it is tamed by nobody in the stand-in.</summary>
    public float LikeOfPlayer(Tracker.CreatureRepresentation player) => 0f;

    CreatureTemplate.Relationship IUseARelationshipTracker.UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation)
        => On.LizardAI.IUseARelationshipTracker_UpdateDynamicRelationshipHooks.Invoke(this, dRelation);

    /// <summary>The template's stance toward the other creature's type.</summary>
    private CreatureTemplate.Relationship orig_UpdateDynamicRelationship(RelationshipTracker.DynamicRelationship dRelation)
        => creature.creatureTemplate.relationships.TryGetValue(dRelation.trackerRep.representedCreature.creatureTemplate.type, out var relationship)
            ? relationship
            : new CreatureTemplate.Relationship(CreatureTemplate.Relationship.Type.Ignores, 0f);

    RelationshipTracker.TrackedCreatureState IUseARelationshipTracker.CreateTrackedCreatureState(Tracker.CreatureRepresentation rep) => new LizardTrackState();

    public class LizardTrackState : RelationshipTracker.TrackedCreatureState
    {
        public bool spear;
        public int vultureMask;
    }

    /// <summary>Spits at the first creature in sight that the lizard would eat or attack.</summary>
    public class LizardSpitTracker : AIModule
    {
        public bool spitting;
        public int delay;
        public IntVector2 spitFromPos;
        private Tracker.CreatureRepresentation target;

        public LizardSpitTracker(LizardAI AI) : base(AI)
        {
        }

        private Lizard lizard => ((LizardAI)AI).lizard;

        public bool AtSpitPos => lizard.room.GetTilePosition(lizard.mainBodyChunk.pos) == spitFromPos;

        public Vector2? AimPos() => target?.representedCreature.realizedCreature?.mainBodyChunk.pos;

        public override void Update()
        {
            if (delay > 0)
                delay--;
            var ai = (LizardAI)AI;
            target = ai.tracker.creatures.FirstOrDefault(rep => rep.VisualContact
                && ai.relationshipTracker.RelationshipOf(rep).type is var stance
                && (stance == CreatureTemplate.Relationship.Type.Eats || stance == CreatureTemplate.Relationship.Type.Attacks));
            if (target != null && !spitting)
                spitFromPos = lizard.room.GetTilePosition(lizard.mainBodyChunk.pos);
            spitting = target != null;
        }
    }
}

public class YellowAI : AIModule
{
    public Lizard lizard;
    public YellowPack pack;
    public int communicating;
    public float commFlicker;

    public YellowAI(ArtificialIntelligence AI) : base(AI) => On.YellowAI.ctorHooks.Invoke(this, AI);

    private void orig_ctor(ArtificialIntelligence AI)
    {
        lizard = (Lizard)AI.creature.realizedCreature;
        pack = new YellowPack(lizard);
    }

    public override void Update() => On.YellowAI.UpdateHooks.Invoke(this);

    /// <summary>A player's jump makes the lizard it controls call its pack; the antennae flicker while it calls.</summary>
    private void orig_Update()
    {
        if (lizard.safariControlled && lizard.inputWithDiagonals.Value.jmp)
        {
            communicating = 40;
        }
        if (communicating > 0)
        {
            communicating--;
        }
        commFlicker = Mathf.Max(communicating > 0 ? 1f : 0f, commFlicker - 0.1f);
    }

    public YellowPack Pack(Creature creature) => (creature as Lizard)?.AI?.yellowAI?.pack;

    public void ConsiderOtherYellowLizard(AbstractCreature otherLiz) => On.YellowAI.ConsiderOtherYellowLizardHooks.Invoke(this, otherLiz);

    /// <summary>Joins the other lizard's pack.</summary>
    private void orig_ConsiderOtherYellowLizard(AbstractCreature otherLiz)
    {
        var other = Pack(otherLiz.realizedCreature);
        if (other != null && other != pack)
        {
            pack.RemoveLizard(lizard.abstractCreature);
            other.AddLizard(lizard.abstractCreature);
            pack = other;
        }
    }

    public void PackMemberIsSeeingCreature(Lizard packMember, Tracker.CreatureRepresentation rep) => On.YellowAI.PackMemberIsSeeingCreatureHooks.Invoke(this, packMember, rep);

    // The game's yellow lizards share nothing here; what pack mates pass on comes from the hooks.
    private void orig_PackMemberIsSeeingCreature(Lizard packMember, Tracker.CreatureRepresentation rep)
    {
    }

    /// <summary>The lizard learns of a creature that a pack mate sees, without seeing it itself.</summary>
    public void RecieveInfoOnCritter(Lizard packMember, Tracker.CreatureRepresentation rep) => AI.tracker.RepresentationForCreature(rep.representedCreature, true);

    public PathCost TravelPreference(MovementConnection connection, PathCost cost) => cost;

    public class YellowPack
    {
        public List<PackMember> members = new();

        public YellowPack(Lizard firstLizard)
        {
            members.Add(new PackMember(firstLizard.abstractCreature));
            FindLeader();
        }

        /// <summary>The dominance of the pack's most dominant member.</summary>
        public float LeaderDominance => members.Select(Dominance).DefaultIfEmpty(0f).Max();

        private static float Dominance(PackMember member) => (member.lizard.realizedCreature as Lizard)?.lizardParams.biteDominance ?? 0f;

        public void AddLizard(AbstractCreature lizard)
        {
            members.Add(new PackMember(lizard));
            FindLeader();
        }

        public void RemoveLizard(int index) => On.YellowAI.YellowPack.RemoveLizard_intHooks.Invoke(this, index);

        private void orig_RemoveLizard_int(int index)
        {
            members.RemoveAt(index);
            FindLeader();
        }

        public void RemoveLizard(AbstractCreature removeLizard) => On.YellowAI.YellowPack.RemoveLizard_AbstractCreatureHooks.Invoke(this, removeLizard);

        private void orig_RemoveLizard_AbstractCreature(AbstractCreature removeLizard)
        {
            for (int i = members.Count - 1; i >= 0; i--)
            {
                if (members[i].lizard == removeLizard)
                    RemoveLizard(i);
            }
        }

        public void FindLeader() => On.YellowAI.YellowPack.FindLeaderHooks.Invoke(this);

        /// <summary>The most dominant member leads, the first of equals; the others support it.</summary>
        private void orig_FindLeader()
        {
            var leader = members.OrderByDescending(Dominance).FirstOrDefault();
            foreach (var member in members)
                member.role = member == leader ? Role.Leader : Role.Support;
        }

        public class PackMember
        {
            public AbstractCreature lizard;
            public Role role;

            public PackMember(AbstractCreature lizard)
            {
                this.lizard = lizard;
            }
        }

        public enum Role
        {
            Leader,
            Support,
        }
    }
}
