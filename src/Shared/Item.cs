/*
 * A plain data holder pairing an identifier with display text and a description.
 */
namespace SolraFen.Shared
{
    public class Item
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
    }

}
