using System.Collections.Generic;

namespace Gartavo
{
    /// <summary>
    /// A menu entry with its sub-entries.
    /// </summary>
    public class FuncObject
    {
        public string Name = "";
        public string Text = "";
        public List<FuncObject> SubList = new List<FuncObject>();

        public void SubAdd(string name, string text, byte isLine, bool isTool)
        {
            FuncObject item = new FuncObject();
            item.Name = name;
            item.Text = text;
            this.SubList.Add(item);
        }
    }
}
