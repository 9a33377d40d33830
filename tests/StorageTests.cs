/*
 * The tests check that values written through SaveFactory survive a second Init, that saving an
 * existing key overwrites it, and that a missing key reads back the defaults "none", 1f and 1.
 */
using Xunit;

public class StorageTests : GameTest
{
    [Fact]
    public void Values_are_kept_in_the_SQLite_file_across_a_new_Init()
    {
        SaveFactory.Init();
        SaveFactory.GetFactory().SaveS("name", "dice");
        SaveFactory.GetFactory().SaveF("rate", 2.5f);
        SaveFactory.GetFactory().SaveI("count", 3);
        // The second SaveI replaces the first, so 4 is read back after the reload.
        SaveFactory.GetFactory().SaveI("count", 4);

        SaveFactory.Init();

        Assert.Equal("dice", SaveFactory.GetFactory().GetS("name"));
        Assert.Equal(2.5f, SaveFactory.GetFactory().GetF("rate"));
        Assert.Equal(4, SaveFactory.GetFactory().GetI("count"));
    }

    [Fact]
    public void A_missing_key_gives_the_defaults_and_DeleteKey_removes_only_its_key()
    {
        SaveFactory.Init();
        ISave save = SaveFactory.GetFactory();
        save.SaveS("keep", "yes");
        save.SaveS("drop", "no");

        save.DeleteKey("drop");

        Assert.False(save.HasKey("drop"));
        Assert.Equal("none", save.GetS("drop"));
        Assert.Equal(1f, save.GetF("drop"));
        Assert.Equal(1, save.GetI("drop"));
        Assert.Equal("yes", save.GetS("keep"));
    }
}
