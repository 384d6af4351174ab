/// <summary> Checks predicate validation </summary>
public delegate bool Predicate();
