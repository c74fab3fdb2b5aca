using UnityEngine;
using Xunit;

// The tests share the engine's static state, so they run one after another.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

public class TextDatabaseTests {
    /// <summary>
    /// Sections start at scores 2, 5 and 8, with times 9, 7 and 5.
    /// </summary>
    private const string THREE_SECTIONS =
        "{ \"minScore\": 2, \"time\": 9, \"texts\": [ \"a1\", \"a2\" ] }," +
        "{ \"minScore\": 5, \"time\": 7, \"texts\": [ \"b1\", \"b2\", \"b3\" ] }," +
        "{ \"minScore\": 8, \"time\": 5, \"texts\": [ \"c1\", \"c2\" ] }";

    private static TextDatabase Database( string sections )
    {
        var textDatabase = ScriptableObject.CreateInstance<TextDatabase>();
        JsonUtility.FromJsonOverwrite( "{ \"sections\": [ " + sections + " ] }", textDatabase );
        return textDatabase;
    }

    /// <summary>
    /// A score of 0 is below every minimum yet still gives the first section; 6 lies between 5 and
    /// 8, which gives "b"; and 30 gives the last section.
    /// </summary>
    [Theory]
    [InlineData( 0, "a", 9f )]
    [InlineData( 6, "b", 7f )]
    [InlineData( 30, "c", 5f )]
    public void DealsTwoDifferentPhrasesFromTheLastSectionReached( int score, string section, float time )
    {
        // The phrases are dealt at random, so the check is repeated twenty times.
        for ( int i = 0; i < 20; i++ ) {
            Database( THREE_SECTIONS ).GetSectionByScore( score, out string firstText, out string secondText, out float sectionTime );

            Assert.StartsWith( section, firstText );
            Assert.StartsWith( section, secondText );
            Assert.NotEqual( firstText, secondText );
            Assert.Equal( time, sectionTime );
        }
    }

    [Theory]
    [InlineData( "", "--NoSection--" )]
    [InlineData( "{ \"minScore\": 0, \"time\": 9, \"texts\": [ \"only\" ] }", "--TooLow--" )]
    public void GivesPlaceholdersAndNoTimeWhenNoPairCanBeDealt( string sections, string placeholder )
    {
        Database( sections ).GetSectionByScore( 3, out string firstText, out string secondText, out float time );

        Assert.Equal( placeholder, firstText );
        Assert.Equal( placeholder, secondText );
        Assert.Equal( 0f, time );
    }
}
