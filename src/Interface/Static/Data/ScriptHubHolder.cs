/*
 * The script catalogue as the script hub serves it: its entries, in the order they are shown.
 */
using System.Collections.Generic;

namespace Interface.Static.Data
{
    public class ScriptHubHolder
    {
        public List<ScriptHubStructure> Entries { get; set; }
    }
}
