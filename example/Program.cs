// The host's part, and no more: BepInEx loads the plug-in, the game runs its mod init and builds its static world,
// puts lizards and a slugcat in a room, ticks it, and at the end disables the mod and switches the plug-in off.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using Fisobs.Core;
using Fisobs.Creatures;

var folder = AppDomain.CurrentDomain.BaseDirectory;
// Single throws unless exactly one type in fanged.dll derives from BaseUnityPlugin, so the
// assembly must hold one plug-in class.
var pluginType = Assembly.LoadFrom(Path.Combine(folder, "fanged.dll")).GetTypes().Single(t => t.IsSubclassOf(typeof(BaseUnityPlugin)));
var plugin = Activator.CreateInstance(pluginType);
// OnEnable runs before the game's init calls, so any hooks it adds are in place by the time
// OnModsInit and InitStaticWorld run.
pluginType.GetMethod("OnEnable").Invoke(plugin, null);

var rainWorld = new RainWorld();
rainWorld.OnModsInit();
StaticWorld.InitStaticWorld();

var world = new World(new RainWorldGame());
var abstractRoom = new AbstractRoom();
var room = new Room(abstractRoom, 16, 6);
AbstractCreature Place(string worldFileName, int x)
{
    // A name the game does not know resolves through the registry's CreatureTypeFromString hook,
    // which returns the type of the first critob that lists the name among its world-file aliases.
    var creature = new AbstractCreature(world, StaticWorld.GetCreatureTemplate(WorldLoader.CreatureTypeFromString(worldFileName)), new WorldCoordinate(0, x, 2, -1));
    abstractRoom.AddEntity(creature);
    creature.RealizeInRoom();
    return creature;
}
var great = (Lizard)Place("Great Fanged Lizard", 6).realizedCreature;
var fanged = new[] { (Lizard)Place("Fanged Lizard", 1).realizedCreature, (Lizard)Place("fl", 3).realizedCreature };
var slugcat = Place("Slugcat", 11).realizedCreature;
// Only the great lizard's tracker marks the slugcat as seen, so only that lizard's modules that
// need visual contact can pick the slugcat as a target.
great.AI.tracker.SeeCreature(slugcat.abstractCreature);

for (int tick = 0; tick < 30; tick++)
    room.Update();

foreach (var lizard in fanged.Prepend(great))
{
    // The result of TryGet is not checked, so each lizard listed must have a registered critob and
    // an AI with a yellow pack, or the lines below dereference null.
    CritobRegistry.TryGet(lizard.Template.type, out var critob);
    var pack = lizard.AI.yellowAI.pack;
    Console.WriteLine($"{lizard.Template.name} [{critob.DevtoolsMapName(lizard.abstractCreature)}, icon {((SimpleIcon)critob.Icon).ElementName}, arena fallback {critob.ArenaFallback()}]: " +
        $"mass {lizard.TotalMass:0.0}, {pack.members.First(m => m.lizard == lizard.abstractCreature).role} in a pack of {pack.members.Count}");
}
Console.WriteLine($"In the room: {string.Join(", ", room.updateList.Select(o => o.GetType().Name).Distinct())}");
Console.WriteLine($"Sounds: {string.Join(", ", room.playedSounds.Distinct())}");
Console.WriteLine($"Slugcat stunned for {slugcat.stun} more ticks");

var mod = ModManager.LoadModFromJson(folder);
rainWorld.OnModsDisabled(new[] { mod });
// The check reads an Index of -1 as the name having no registered creature type.
Console.WriteLine($"{mod.id} disabled: {MultiplayerUnlocks.CreatureUnlockList.Count} creature unlocks left, " +
    $"\"Greatfanged\" {(new CreatureTemplate.Type("Greatfanged").Index == -1 ? "unregistered" : "still registered")}");
pluginType.GetMethod("OnDisable").Invoke(plugin, null);
