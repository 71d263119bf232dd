/// <summary>
/// The names that new players draw from: the lists that FormatNames prints from its raw data.
/// </summary>
public static class Names
{
    public static readonly string[] FirstNamesMale = { "James", "John", "Robert", "Michael", "William", "David", "Richard", "Joseph", "Thomas", "Charles", "Daniel", "Matthew", "Anthony", "Mark", "Steven", "Paul", "Andrew", "Joshua", "Kevin", "Brian", "Ryan", "Jason", "Eric", "Tyler", "Aaron", "Marcus", "Derek", "Trevor", "Caleb", "Isaiah" };

    public static readonly string[] LastNames = { "Smith", "Johnson", "Williams", "Brown", "Jones", "Miller", "Davis", "Garcia", "Wilson", "Anderson", "Taylor", "Thomas", "Moore", "Martin", "Jackson", "Thompson", "White", "Harris", "Clark", "Lewis", "Walker", "Hall", "Allen", "Young", "King", "Wright", "Hill", "Scott", "Green", "Baker", "Adams", "Nelson" };
}
