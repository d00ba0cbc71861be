/*
 * Reads and rewrites the semicolon-separated keywords value of the tags row whose id equals the
 * workspace id, treating the first part as the domains and the second part as a value kept across
 * updates. A single instance is created on first access to Instance.
 */
namespace QuariVia.Assistants
{
  using System;
  using Diagnostic;

  public class BusinessRulesAssistant
  {
    private static BusinessRulesAssistant instance;

    public static BusinessRulesAssistant Instance
    {
      get
      {
        if (instance == null)
          instance = new BusinessRulesAssistant();

        return instance;
      }
    }

    public string GetCompanyDomains(long WorkspaceID)
    {
      string returnValue = null;

      string Rule = DataEngine.Instance.ExecuteScalar<string>("Select keywords from tags where id = " + WorkspaceID + " LIMIT 1");

      if (string.IsNullOrEmpty(Rule))
        return null;

      // For "a.com,b.com;Acme" the first part "a.com,b.com" is returned.
      string[] parts = Rule.Split(';');

      if (parts.Length > 0)
        returnValue = (string)parts.GetValue(0);

      return returnValue;
    }

    
    public void SetCompanyDomains(long WorkspaceID, string Domains)
    {
      try
      {
        string Rule = DataEngine.Instance.ExecuteScalar<string>("Select keywords from tags where id = " + WorkspaceID + " LIMIT 1");
        if (!string.IsNullOrEmpty(Rule))
        {
          string[] parts = Rule.Split(';');
          string company = null;
          if (parts.Length > 1)
            company = (string)parts.GetValue(1);

          Rule = Domains + ";" + company;
        }
        else
        {
          Rule = Domains + ";";
        }
        //save it
        DataEngine.Instance.ExecuteSQL("Update tags set keywords = '" + Rule.Replace("'", "''") + "' where id = " + WorkspaceID);
      }
      catch (Exception e)
      {
        // Failures are passed to Errors.OnError and not rethrown.
        Errors.OnError(this, e);
      }
      
    }
  }
}
