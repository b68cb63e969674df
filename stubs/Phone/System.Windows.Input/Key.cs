// Stand-in for Silverlight's Key: the keys of the phone's keyboard.
namespace System.Windows.Input
{
    public enum Key
    {
        Back = 1,
        Delete = 19,
        D0 = 20, D1, D2, D3, D4, D5, D6, D7, D8, D9,
        A = 30, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Unknown = 255,
    }
}
