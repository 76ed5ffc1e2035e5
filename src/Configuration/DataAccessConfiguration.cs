/*
 * Holds a flag choosing whether data access uses an in-memory database.
 */
namespace Camelot.Configuration;

public class DataAccessConfiguration
{
    public bool UseInMemoryDatabase { get; set; }
}
