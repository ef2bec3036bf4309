/// <summary>
/// A Food type with no members of its own beyond Food.
/// </summary>
public class Bread : Food {

}
