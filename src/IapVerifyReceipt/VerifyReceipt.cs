/*
 * Holds a receipt verification result as serializable public fields, namely an integer status,
 * detail and message text, a count and a product list, and formats them as a labelled text block.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace IapVerifyReceipt
{
    [Serializable]
    public class VerifyReceipt
    {
        public int status;
        public string detail;
        public string message;
        public int count;
        public List<Product> product;

        public string ToString()
        {
            StringBuilder sb = new StringBuilder("[VerifyReceipt]\n");
            sb.Append("status: " + status + "\n");
            sb.Append("detail: " + detail + "\n");
            sb.Append("message: " + message + "\n");
            sb.Append("count: " + count + "\n");
            // A null list is skipped; count is not checked against it.
            if (product != null)
            {
                foreach (Product p in product)
                {
                    sb.Append(p.ToString());
                }
            }

            return sb.ToString();
        }
    }
}
