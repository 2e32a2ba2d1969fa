// Plain stand-in for the Facebook SDK types that the game's Facebook files name; sign-in is not
// rebuilt here.
namespace Facebook.Unity
{
    public interface IResult { }

    public class AccessToken { }
}
