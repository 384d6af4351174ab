/// <summary>
/// Container kinds, implicitly numbered 0 to 2 in declaration order.
/// </summary>
public enum ContainerType {
    Other,
    SelectedCharacterDropContainer,
    GeneralDropContainer
}
