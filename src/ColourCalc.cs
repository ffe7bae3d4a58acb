/*
 * Models additive light mixing over named colours and maps colour names to RGB values. MixColours
 * first returns the shared colour when both inputs match and returns gray when either input is
 * gray. It then checks fixed unordered pairs in turn, and any pair not listed falls back to gray.
 * The RGB overloads turn a name into a Unity Color for line renderers.
 */
using UnityEngine;

public class ColourCalc : MonoBehaviour {

    public static LightColour MixColours(LightColour colour1, LightColour colour2)
    {
        // Checked first so that mixing a colour with itself, white included, returns it unchanged
        // instead of falling through to gray.
        if (colour1.Equals(colour2))
        {
            return colour1;
        }

        // Gray absorbs everything: once a beam is gray, every later mix stays gray.
        if (colour1.Equals("gray") || colour2.Equals("gray"))
        {
            return new LightColour("gray");
        }

        // Two primaries give the secondary between them, e.g. red + blue = magenta.
        if (TestColour(colour1, colour2, "red", "blue"))
        {
            return new LightColour("magenta");
        }

        if (TestColour(colour1, colour2, "red", "green"))
        {
            return new LightColour("yellow");
        }

        if (TestColour(colour1, colour2, "green", "blue"))
        {
            return new LightColour("cyan");
        }

        // A primary with its opposite secondary gives white; the three cases below cover each such
        // pair.
        if (TestColour(colour1, colour2, "green", "magenta"))
        {
            return new LightColour("white");
        }

        if (TestColour(colour1, colour2, "blue", "yellow"))
        {
            return new LightColour("white");
        }

        if (TestColour(colour1, colour2, "red", "cyan"))
        {
            return new LightColour("white");
        }

        // A primary with a neighbouring secondary gives a tertiary, e.g. red + yellow = orange;
        // these tertiaries are the names in AIDirector's colour table.
        if (TestColour(colour1, colour2, "red", "yellow"))
        {
            return new LightColour("orange");
        }
        if (TestColour(colour1, colour2, "red", "magenta"))
        {
            return new LightColour("crimson");
        }
        if (TestColour(colour1, colour2, "blue", "magenta"))
        {
            return new LightColour("violet");
        }
        if (TestColour(colour1, colour2, "blue", "cyan"))
        {
            return new LightColour("cobalt");
        }

        if (TestColour(colour1, colour2, "green", "cyan"))
        {
            return new LightColour("turquoise");
        }
        if (TestColour(colour1, colour2, "green", "yellow"))
        {
            return new LightColour("lime");
        }

        // Any pair not listed above reaches this line, such as two different tertiaries or white
        // with another colour, and the result is gray.
        return new LightColour("gray");

    }

    /// <summary>
    /// The pair is matched in either order, so (blue, red) and (red, blue) both count as red/blue.
    /// </summary>
    static bool TestColour(LightColour colour1, LightColour colour2, string test1, string test2)
    {
        if ((colour1.Equals(test1) && colour2.Equals(test2)) || colour1.Equals(test2) && colour2.Equals(test1))
        {
            return true;
        }
        return false;
    }

    

    public static Color RGB(LightColour col)
    {
        return RGB(col.GetColourAsString());
    }

    public static Color RGB(string col)
    {
        switch (col) {
            case "red" : return new Color(1,0,0,1);
            case "blue" : return new Color(0,0,1,1);
            case "green" : return new Color(0,1,0,1);
            case "magenta" : return new Color(1,0,1,1);
            case "yellow" : return new Color(255.0f/255, 235.0f/255, 4.0f/255, 1);
            case "cyan" : return new Color(0,1,1,1);
            case "orange" : return new Color(232.0f/255, 100.0f/255, 27.0f/255, 1);
            case "crimson" : return new Color(227.0f/255, 0.0f/255, 123.0f/255, 1);
            case "violet" : return new Color(103.0f/255, 8.0f/255, 123.0f/255, 1);
            case "cobalt" : return new Color(63.0f/255, 188.0f/255, 239.0f/255, 1);
            case "turquoise" : return new Color(62.0f/255, 184.0f/255, 180.0f/255, 1);
            case "lime" : return new Color(124.0f/255, 198.0f/255, 35.0f/255, 1);
            case "white" : return new Color(1.0f, 1,1,1);
            // Unknown names land here, and so does "gray", which has no case of its own; the
            // result is a dark gray at 84/255 per channel.
            default: return new Color(84.0f/255, 84.0f/255, 84.0f/255, 1);

        }
    }

}
