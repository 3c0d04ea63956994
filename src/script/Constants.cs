// The levels' data: targets, missions and descriptions (level types as LevelSelectionMenuListener.setMissionType sets them).
public static class Constants
{
	// The chosen player's index (its Item stats in UserPrefs).
	public static int HorseIndex;

	// Targets to kill per episode and level.
	public static int[,] totalFoodPerLevel = {
		{ 3, 2, 3, 4, 4, 4, 1, 5, 6, 6, 5, 2, 7, 6, 6, 8, 3, 8 },
		{ 3, 2, 3, 4, 4, 4, 1, 5, 6, 6, 5, 2, 7, 6, 6, 8, 3, 8 },
		{ 3, 2, 3, 4, 4, 4, 1, 5, 6, 6, 5, 2, 7, 6, 6, 8, 3, 8 }
	};

	// Each level's mission.
	public static string[] Hurdles_per_Level = {
		"Destroy 3 Wooden Boxes", "Kill 2 Monsters", "Kill 3 Archers", "Kill 4 Villagers", "Kill 4 Monsters", "Kill 4 Archers",
		"Kill 1 Enemy Dragon", "Kill 5 Monsters", "Kill 6 Monsters", "Destroy 6 Wooden Boxes", "Kill 5 Archers", "Kill 2 Enemy Dragons",
		"Kill 7 Monsters", "Kill 6 Villagers", "Kill 6 Archers", "Kill 8 Monsters", "Kill 3 Enemy Dragons", "Kill 8 Archers"
	};

	// Typed out while the level is previewed; the last one is survival's.
	public static string[] LEVEL_DESCRIPTION = {
		"Tutorial: fly over the village and burn the 3 wooden boxes with fireballs.",
		"Tutorial: land near the monsters and kill 2 of them with your fire breath.",
		"Tutorial: glide down on the castle and kill the 3 archers guarding it.",
		"The villagers have risen against you. Kill 4 of them before they flee.",
		"Monsters roam the valley. Kill 4 of them.",
		"Archers are shooting from the walls. Kill 4 of them.",
		"An enemy dragon claims your sky. Kill it.",
		"More monsters have come. Kill 5 of them.",
		"The monsters are back in force. Kill 6 of them.",
		"Burn the 6 wooden boxes of supplies.",
		"Archers guard the castle. Kill 5 of them.",
		"Two enemy dragons hunt you. Kill them both.",
		"A horde of monsters is coming. Kill 7 of them.",
		"The villagers have taken up arms. Kill 6 of them.",
		"The archers have returned to the walls. Kill 6 of them.",
		"The biggest horde yet. Kill 8 monsters.",
		"Three enemy dragons fill the sky. Kill them all.",
		"The last stand of the archers. Kill 8 of them.",
		"Survival: kill as many enemies as you can before they kill you."
	};
}
