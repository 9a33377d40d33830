/// <summary>
/// A key-value store of strings, floats and ints; SaveFactory hands out the one in use.
/// </summary>
public interface ISave
{
    void Init();
    void SaveS(string key, string val);
    void SaveF(string key, float val);
    void SaveI(string key, int val);
    bool HasKey(string key);
    string GetS(string key);
    float GetF(string key);
    int GetI(string key);
    void DeleteKey(string key);
}
