// Stand-in for the ONE store in-app billing plug-in: answers unpaid; only a test's own call makes a purchase pay.
namespace OneStore
{
	public static class OneStoreBilling
	{
		public static bool PaidForTests;

		// Paid: onPaid(productId, txId as the receipt). Otherwise onFailed(reason).
		public static void RequestPayment(string productId, string txId, System.Action<string, string> onPaid, System.Action<string> onFailed)
		{
			if (PaidForTests) onPaid(productId, txId);
			else onFailed("unpaid");
		}
	}
}
