/// <summary>
/// Keeps one string under a fixed key in SaveFactory's ISave, which must be initialised first.
/// </summary>
public class Storage : IStorage {

	private const string STORAGE_PATH = "STORAGE_PATH";

	public void Save(string data) {
		SaveFactory.GetFactory().SaveS(STORAGE_PATH, data);
	}

	public string Load() {
		return SaveFactory.GetFactory().GetS(STORAGE_PATH);
	}
}
