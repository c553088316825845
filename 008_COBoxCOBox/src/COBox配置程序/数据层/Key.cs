/*
 * Holds a named string entry and copies it by value through Clone, field by field.
 */
namespace COBox.COBox配置程序.数据层
{
    public class Key
    {
        public string Name;
        public string Content;


        public Key Clone()
        {
            var newKey=new Key();
            newKey.Name = this.Name;
            newKey.Content = this.Content;
            return newKey;
        }
    }
}
