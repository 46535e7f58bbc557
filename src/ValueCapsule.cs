using System;

/// <summary>
/// Base class that encapsulates a single comparable value
/// </summary>
public abstract class ValueCapsule<T> : IComparable, IComparable<ValueCapsule<T>>
    where T : IComparable {
    /// <summary>
    /// Creates a new value capsule
    /// </summary>
    public ValueCapsule() {
    }

    /// <summary>
    /// Creates a new value capsule with an initial value
    /// </summary>
    /// <param name="value"></param>
    public ValueCapsule(T value) {
        this.value = value;
    }

    /// <summary>
    /// The true value
    /// </summary>
    protected T value { get; set; }

    /// <summary>
    /// Compares to another <c>ValueCapsule</c>
    /// </summary>
    /// <param name="other">The other capsule to compare to</param>
    /// <returns>A positive number if this is greater than other, a negative number if it is less than other,
    /// and 0 if both are equal</returns>
    public virtual int CompareTo(ValueCapsule<T> other) {
        // A null other, or a null value when T is a reference type, throws NullReferenceException.
        return value.CompareTo(other.value);
    }

    /// <summary>
    /// Compares to another object
    /// </summary>
    /// <param name="other">The other object</param>
    /// <returns>If less than, a negative number
    /// if greater than, a positive number
    /// if equal to, 0</returns>
    public int CompareTo(object other) {
        // Capsules go through the virtual overload, so a subclass's ordering also applies here;
        // anything else, such as a bare T, is handed to the value's own CompareTo.
        ValueCapsule<T> capsule = other as ValueCapsule<T>;
        if (capsule != null) {
            return CompareTo(capsule);
        }
        return value.CompareTo(other);
    }

    /// <summary>
    /// Converts the encapsulated value to a string
    /// </summary>
    /// <returns>A string on the encapsulated value</returns>
    public override string ToString() {
        return value.ToString();
    }

    /// <summary>
    /// Lets a capsule stand in wherever T is expected; converting a null capsule throws
    /// NullReferenceException.
    /// </summary>
    public static implicit operator T(ValueCapsule<T> o) {
        return o.value;
    }
}
