/*
 * Plugin entry point that, when enabled, hooks game startup, resource unloading and mod disabling,
 * then registers two creature definitions with Fisobs. The startup hook loads the lizard atlas and
 * the unload hook frees it. The disable hook acts only when this mod's id is among those disabled:
 * it removes both sandbox unlocks and unregisters the custom enum values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using BepInEx;
using Fisobs.Core;
#pragma warning disable CS0618

namespace fanged;

[BepInPlugin("Zalvazo.fanged-lizard", "Fanged Terrors", "1.2.0")]
[BepInDependency("io.github.dual.fisobs", BepInDependency.DependencyFlags.HardDependency)]
public class FangedPlugin : BaseUnityPlugin
{
    /// <summary>
    /// Static so that other classes can reach the log; OnDisable sets it back to null.
    /// </summary>
    [AllowNull]
    internal static BepInEx.Logging.ManualLogSource logger;
  
    public void OnEnable()
    {
        logger = Logger;
        On.RainWorld.OnModsInit += (orig, self) =>
        {
                orig(self);
                // The check keeps a repeated mods-init call from loading the atlas a second time.
                if (!Futile.atlasManager.DoesContainAtlas("fangedLizard"))
                {
                    Futile.atlasManager.LoadAtlas("atlases/fangedLizard");
                }
        };
        On.RainWorld.UnloadResources += (orig, self) =>
        {
                orig(self);
                if (Futile.atlasManager.DoesContainAtlas("fangedLizard"))
                {
                    Futile.atlasManager.UnloadAtlas("fangedLizard");
                }
        };
        On.RainWorld.OnModsDisabled += (orig, self, newlyDisabledMods) =>
        {
            orig(self, newlyDisabledMods);
            foreach (var mod in newlyDisabledMods)
            {
                if (mod.id == "Zalvazo.fanged-lizard")
                {
                  if (MultiplayerUnlocks.CreatureUnlockList.Contains(SandboxUnlockID.Greatfanged))
                  {
                    MultiplayerUnlocks.CreatureUnlockList.Remove(SandboxUnlockID.Greatfanged);
                  }
                  if (MultiplayerUnlocks.CreatureUnlockList.Contains(SandboxUnlockID.Fanged))
                  {
                    MultiplayerUnlocks.CreatureUnlockList.Remove(SandboxUnlockID.Fanged);
                  }
                  // Unregister all custom types
                  CreatureTemplateType.UnregisterValues();
                  SandboxUnlockID.UnregisterValues();
                  // Stops at the first match, so the values are unregistered only once per call.
                  return;
                }
            }
        };
        // Constructing GreatFangedCritob also applies FangedHooks, so the hooks are attached at
        // this point.
        Content.Register(new GreatFangedCritob());
        Content.Register(new FangedCritob());
    }

    public void OnDisable()
    {
        logger = null;
        FangedHooks.Dispose();
    }
}
