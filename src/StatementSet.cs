/// <summary>
/// Holds a named, shuffleable list of statement strings, which is created empty.
/// </summary>
public class StatementSet
{
	public string id;
	public string name;
	public RandomList<string> statements;
	
	public StatementSet()
	{
		statements = new RandomList<string>();
	}
}
