/*
 * Serializable classes that mirror a response's shape. A Response carries version, identifier and
 * method plus a nested Result, and that Result holds code, message, transaction id, receipt, count
 * and a list of products. Status is a separate code and message pair. Each ToString builds a
 * labelled text block: Response appends its Result's block after a blank line, and Result appends
 * each product's text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace IapResponse
{
    [Serializable]
    public class Status
    {
        public string code;
        public string message;


        public string ToString()
        {
            StringBuilder sb = new StringBuilder("[Status]\n");
            sb.Append("code: " + code + "\n");
            sb.Append("message: " + message + "\n");

            return sb.ToString();
        }
    }

    [Serializable]
    public class Result
    {
        public string message;
        public string code;
        public string txid;
        public string receipt;
        public int count;
        public List<Product> product;

        public string ToString()
        {
            StringBuilder sb = new StringBuilder("[Result]\n");
            sb.Append("message: " + message + "\n");
            sb.Append("code: " + code + "\n");
            sb.Append("txid: " + txid + "\n");
            sb.Append("receipt: " + receipt + "\n");
            sb.Append("count: " + count + "\n");
            // A null product list is skipped, so a reply without products still prints. Count is
            // printed as received and is not checked against the list length.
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

    [Serializable]
    public class Response
    {
        public string api_version;
        public string identifier;
        public string method;
        public Result result;

        public string ToString()
        {
            StringBuilder sb = new StringBuilder("[Response]\n");
            sb.Append("api_version: " + api_version + "\n");
            sb.Append("identifier: " + identifier + "\n");
            sb.Append("method: " + method + "\n");
            // With no result, only the three header lines are printed.
            if (result != null)
            {
                sb.Append("\n" + result.ToString());
            }

            return sb.ToString();
        }
    }
}
