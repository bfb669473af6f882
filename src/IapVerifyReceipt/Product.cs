/*
 * A serializable holder of one purchase's four public fields, with a method that builds a
 * multi-line text of their values.
 */
using System;
using System.Text;

namespace IapVerifyReceipt
{
    /// <summary>
    /// One verified purchase of a receipt, printed one field per line.
    /// </summary>
    [Serializable]
    public class Product
    {
        public string product_id;
        public string tid;
        public int charge_amount;
        public string log_time;

        /// <summary>
        /// Declared without override, so only calls through a Product-typed reference reach this
        /// text; calls through object use the default ToString.
        /// </summary>
        public string ToString()
        {
            StringBuilder sb = new StringBuilder("[Product]\n");
            sb.Append("product_id: " + product_id + "\n");
            sb.Append("tid: " + tid + "\n");
            sb.Append("charge_amount: " + charge_amount + "\n");
            sb.Append("log_time: " + log_time + "\n");

            return sb.ToString();
        }
    }
}
