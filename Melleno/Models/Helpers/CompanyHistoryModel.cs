namespace Melleno.Models.Helpers
{
    /// <summary>
    /// One opened company as kept in CompanyHistory.json; Status is the company's AllapotKod.
    /// </summary>
    public class CompanyHistoryModel
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public int Status { get; set; }
        public string Id { get; set; }

        public CompanyHistoryModel(string name, string address, int status, string id)
        {
            Name = name;
            Address = address;
            Status = status;
            Id = id;
        }
    }
}
