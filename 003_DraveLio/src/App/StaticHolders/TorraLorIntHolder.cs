namespace App.StaticHolders {
/// <summary>
/// A static slot with no initializer, like the holders in Stores.cs: it reads null until something
/// assigns it, and the parsers read it to reset their locals.
/// </summary>
internal sealed class TorraLorIntHolder {
internal static TORRALOR.TorraLorInt Value;
}
}
