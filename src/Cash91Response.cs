public class Cash91Response : Response
{
	public class Cash91Data
	{
		public string p;   // bonus of the order, when there is one
		public string tid; // transaction id
	}

	public Cash91Data data;
}
