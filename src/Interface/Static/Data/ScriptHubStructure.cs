/*
 * One script of the catalogue: its name, description, thumbnail address and id, each drawn on its card.
 */
namespace Interface.Static.Data
{
    public class ScriptHubStructure
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public string ThumbNail { get; set; }
        public string ID { get; set; }
    }
}
