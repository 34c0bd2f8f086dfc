/// <summary>
/// Specializes the generic Table for CardUpstarData rows; the constructor adds nothing.
/// </summary>
public class TableCardUpstar : Table<CardUpstarData>
{
    public TableCardUpstar()
    {

    }
}
