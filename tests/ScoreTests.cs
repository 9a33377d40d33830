using UnityEngine;
using Xunit;

public class ScoreTests : GameTest
{
    [Fact]
    public void Free_play_posts_the_saved_balance_with_the_looked_up_country()
    {
        StartServer(("COUNTRY_CODE", "IT"));
        Table(freePlay: true);
        Assert.Equal("IT", PlayerPrefs.GetString("countryCode"));
        Bet("_FIELD_");
        Roll(1, 2);
        // A 100 field bet won on a 3 takes 100,000 to 100,100.
        Assert.Equal(new[] { "score scores_icraps_normal_maxEver Tester 100100 IT" }, ServerEvents("score"));
    }

    [Fact]
    public void A_won_match_posts_only_a_new_best_and_the_table_shows_the_best_score()
    {
        StartServer();
        Table();
        Assert.Equal("", Text("WorldBestTextValue"));
        Bet("_FIELD_");
        Roll(1, 2);
        Roll(1, 2);
        Roll(3, 4);
        Assert.Equal(new[] { "score scores_icraps_match_easy Tester 1000 XX", "score scores_icraps_match_easy Tester 1100 XX" }, ServerEvents("score"));

        Table();
        Assert.Equal("1,100 $", Text("WorldBestTextValue"));
        Assert.Equal("Tester", Text("WorldBestTextNick"));
    }
}
