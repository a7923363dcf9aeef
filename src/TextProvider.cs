/*
 * Fixed lines of dialogue, grouped by moment in play, each array held as a public static field
 * other code can read by index.
 */
using UnityEngine;

public static class TextProvider
{
	/// <summary>
	/// The size given in brackets must equal the number of initialisers or the code will not
	/// compile, so change both together.
	/// </summary>
	public static string[] TUTORIAL_TEXTS = new string[3]
	{
		"Alright!\nPress A to turn left and D to turn right", 
        "Nice!\nPress A AND D to see what happens.",
        "WEEE!"
    };

    public static string[] GAME_OVER_TEXTS = new string[4]
    {
        "Woopsie!",
        "Well, maybe this job isn't for you...",
        "There's no \"u\" in \"winning\"",
        "Well that's embarrassing..."
    };

    public static string[] TOTEM_HIT_TEXTS = new string[2]
    {
        "WOW look at that thing!",
        "We totally gotta hit that"
    };

    public static string[] RANDOM_COMMENTS_1_TEXTS = new string[2]
    {
        "This is nice, you know...",
        "Fresh air, slashing stuff..."
    };

    public static string[] RANDOM_COMMENTS_2_TEXTS = new string[1]
    {
        "You're quite the silent type huh?!"
    };

    public static string[] RANDOM_COMMENTS_3_TEXTS = new string[3]
    {
        "So what's your name?",
        "Is it Bruce?\nI bet it's Bruce.",
        "Yeah, definitely Bruce."
    };

    public static string[] BABY_MEETING_TEXTS = new string[3]
    {
        "OMG CAN WE GO THERE??",
        "PRETTY PLEASE?",
        "It's LITERALLY just over there!"
    };
}
