using System;
using System.Text;

namespace IapResponse
{
    /// <summary>
    /// One product of a purchase result, printed one field per line.
    /// </summary>
    [Serializable]
    public class Product
    {
        public string id;
        public string name;
        public string type;
        public int price;

        public string ToString()
        {
            StringBuilder sb = new StringBuilder("[Product]\n");
            sb.Append("id: " + id + "\n");
            sb.Append("name: " + name + "\n");
            sb.Append("type: " + type + "\n");
            sb.Append("price: " + price + "\n");

            return sb.ToString();
        }
    }
}
