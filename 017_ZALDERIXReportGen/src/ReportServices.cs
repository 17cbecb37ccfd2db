using System;
using ZALDERIX.Data;
using ZALDERIX.Data.PersistenceStores;

namespace ZALDERIX.ReportGen;

public sealed class ReportServices
{
   private DataContextBuilder DataContextBuilder { get; }
   private IAuthorizationProfilePersistenceStore AuthorizationStore { get; }

   public ReportServices(DataContextBuilder dataContextBuilder, IAuthorizationProfilePersistenceStore authorizationStore)
   {
      DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));
      AuthorizationStore = authorizationStore ?? throw new ArgumentNullException(nameof(authorizationStore));
   }

   /// <summary>
   /// Gets the User's Name.
   /// </summary>
   /// <returns>User's Name</returns>
   public string GetName()
   {
      using (var context = DataContextBuilder.GetInstance())
      {
         var name = context.RoamingContext.PersonalContact.Read().Display.Name.Value;
         return name.ToString();
      }
   }

   /// <summary>
   /// Gets the User's Name.
   /// </summary>
   /// <returns>User's Name</returns>
   public string GetDisplayName()
   {
      using (var context = DataContextBuilder.GetInstance())
      {
         return context.RoamingContext.PersonalContact.Read().Display.DisplayName.Value;
      }
   }

   /// <summary>
   /// Gets a value indicating whether or not ZALDERIX is in trial mode.
   /// </summary>
   public bool IsEvaluationMode()
   {
      var instance = AuthorizationStore.GetInstance();
      return instance.IsTrial;
   }
}
