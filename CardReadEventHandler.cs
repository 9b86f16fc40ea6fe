/*
 * Declares a callback type that takes a card code string and returns nothing.
 */
namespace Gartavo
{
    public delegate void CardReadEventHandler(string cardCode);
}
