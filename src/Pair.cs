/// <summary>
/// Mutable holder for two values of independent types, each readable and settable.
/// </summary>
public class Pair<T, U> {
    public Pair() {
    }

    public Pair(T first, U second) {
        this.first = first;
        this.second = second;
    }

    public T first { get; set; }
    public U second { get; set; }
}
