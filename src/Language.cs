/// <summary>
/// The order is the order Pause_Popup steps through and the index of its language sprite list, so
/// the values must not be reordered. The names are also the language names of the text data.
/// </summary>
public enum Language
{
    Korea,
    English,
    Spanish,
    Chinese_Simplified,
    Chinese_Traditional,
    Japanese,
    Russian,
    French,
    German,
    Italian
}
