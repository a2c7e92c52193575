/*
 * Holds two creature type IDs, registered when the class loads. UnregisterValues removes each one
 * once and sets it to null, so repeat calls do nothing.
 */
using System.Diagnostics.CodeAnalysis;

namespace fanged;

public static class CreatureTemplateType
{
	[AllowNull] public static CreatureTemplate.Type Greatfanged = new("Greatfanged", true);
	[AllowNull] public static CreatureTemplate.Type Fanged = new("Fanged", true);
	
	public static void UnregisterValues()
	{
		if (Greatfanged != null) {
			Greatfanged.Unregister();
			Greatfanged = null;
		}
		if (Fanged != null) {
			Fanged.Unregister();
			Fanged = null;
		}
	}
}
