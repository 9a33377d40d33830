/// <summary>
/// Keeps one serialized data string, such as the user's data.
/// </summary>
public interface IStorage
{
	void Save(string data);
	string Load();
}
