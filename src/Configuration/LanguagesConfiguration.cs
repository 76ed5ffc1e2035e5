/*
 * Holds the list of locale names offered as available languages.
 */
using System.Collections.Generic;

namespace Camelot.Configuration;

public class LanguagesConfiguration
{
    public List<string> AvailableLocales { get; set; }
}
