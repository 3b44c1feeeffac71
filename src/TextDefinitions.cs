/*
 * Holds the game's on-screen text in one static lookup from string keys to English copy. It has
 * three pages of yam and hornet facts and three lines for the spider guide. Because the table is
 * static, it exists without any instance of the component and is shared by every reader.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Contains all of the scripted text objects needed for the game
///
/// A string in a component can look something like:
/// text = TextDefinitions.UI_TEXT["YAMS_INFORMATION_PAGE1"]
///
/// </summary>
public class TextDefinitions : MonoBehaviour
{
    /// <summary>
    /// Reading an unlisted key through the indexer throws KeyNotFoundException, which TryGetValue
    /// avoids. The default comparer makes keys case-sensitive.
    /// </summary>
    public static Dictionary<string, string> UI_TEXT = new Dictionary<string, string>
    {
        { "YAMS_INFORMATION_PAGE1", "Yams are a type of vegetable that is a staple food for the people of Ghana. " +
                                "Once harvested, yams can last for 4-6 months without losing any of their nutritional properties." },
        { "YAMS_INFORMATION_PAGE2", "Yams are considered a tuberous vegetable meaning that they are actually a tuber that grows underground." +
                                        " A tuber is a part of a plant that stores many nutrients and vitamins so that the plant can survive" +
                                        " different weather conditions. In Ghana culture, these tubers are sometimes dried and milled into flour" +
                                        " to create a stiff paste known as fufu." },
        { "HORNETS_INFORMATION_PAGE1", "Hornets are usually considered pests, especially when they have a nest near humans and feel" +
                                            " threatened. Their diet consists of flies, bees, and numerous insects, along with leaves" +
                                            " and tree sap. Be careful not to touch them or you might experience a nasty sting!" },
        { "AI_SPIDER_TEXT1",  "You seem lost child. Perhaps I can help, follow me." },
        { "AI_SPIDER_TEXT2", "You look surprised, have you never seen a talking spider before?" },
        { "AI_SPIDER_TEXT3", "We are here, now hurry and pick as many yams as you can!" }
    };
}
