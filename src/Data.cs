/*
 * Plain shapes for the server's JSON replies, each payload wrapped in ResponseData.Data; TableBo
 * adds occupancy and an optional waiter to a table, and GlobalData holds one app-wide waiter id.
 */
namespace DrasaVan
{
	public class ResponseData<T> { public T Data { get; set; } }

	public class Waiter
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string LastName { get; set; }
	}

	public class Table { public string Name { get; set; } }

	public class TableBo : Table
	{
		public bool IsTaken { get; set; }
		public Waiter Waiter { get; set; }
	}

	public class SimpleData { public string Title { get; set; } }

	public static class GlobalData { public static int WaiterId { get; set; } }
}
