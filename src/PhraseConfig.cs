// Quick-chat phrases read from the phrase URL of the side games.
using System.Collections.Generic;

public class PhraseConfig
{
    public List<string> phrase;
}
