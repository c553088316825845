/*
 * Groups keys under a section name, storing them both as an ordered list and as a map, and
 * deep-copies both with Key.Clone.
 */
using System.Collections.Generic;

namespace COBox.COBox配置程序.数据层
{
    public class Section
    {
        public string Name;

        public List<Key> Keys;

        public Dictionary<string,Key> KeyMaps;

        public Section Clone()
        {
            var newSection=new Section();
            newSection.Keys=new List<Key>();
            newSection.KeyMaps = new Dictionary<string, Key>();

            newSection.Name = this.Name;
            foreach (var key in Keys)
            {
                newSection.Keys.Add(key.Clone());
            }
            // Map values are cloned apart from the list, so one key shared by both becomes two
            // separate copies.
            foreach (var key in this.KeyMaps.Keys)
            {
                newSection.KeyMaps.Add(key, KeyMaps[key].Clone());
            }
            return newSection;
        }
    }
}
