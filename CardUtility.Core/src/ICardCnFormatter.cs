/*
 * Contract that builds one string from a subject UUID, a first name and a last name.
 */
namespace CardUtility.Core
{
    public interface ICardCnFormatter
    {
        string Format(string subjectUuid, string firstName, string lastName);
    }
}
