/// <summary>
/// Specializes the generic Table for CardAdvancedData rows; the constructor adds nothing.
/// </summary>
public class TableCardAdvance : Table<CardAdvancedData>
{
    public TableCardAdvance()
    {

    }
}
