using System.Collections.Generic;

/// <summary>
/// Quick-chat phrases read from the phrase URL of the side games.
/// </summary>
public class PhraseConfig
{
    public List<string> phrase;
}
