namespace QuariVia.Data.Validations
{
    /// <summary>
    /// A delegate implementation for the validation message event.
    /// </summary>
    public delegate void ValidationMessageEventHandler(object sender, ValidationMessageEventArgs e);
}
