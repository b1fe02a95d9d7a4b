using System.Web;

namespace ShopzillaAPI.classes
{
    /// <summary>
    /// Static settings shared by every request for building catalog request URLs and rewriting
    /// links.
    /// </summary>
    public class GlobalDef 
    {


        // Dynamic
        public static string WebSiteName { get { return HttpContext.Current.Request.Url.Host; } }


        // Authentication key issued by Shopzilla. This must be passed with every request.


        //Shopzilla API Key
        public static string ShopzillaAPIKey = "YOUR_SHOPZILLA_API_KEY";

        //Shopzilla PublisherID
        public static string ShopzillaPublisherID = "YOUR_PUBLISHER_ID";

        //Xml URL
        public static string ShopzillaCatalog = System.Configuration.ConfigurationManager.AppSettings["ShopzillaCatalog"];

        //Product Catalogs
        public static string ShopzillaProductCatalog = "product?apiKey=";

        //Brand Catalogs
        public static string ShopzillaBrandCatalog = "brands?apiKey=";

        //Taxonomy Catalogs
        public static string ShopzillaTaxonomyCatalog = "taxonomy?apiKey=";


        //Results Per Page
        public static string PageResult = "20";


        // Change Links To This
        public static string RedirectUrlLink = "rd.bizrate.com";

        /// <summary>
        /// Holds the same host as RedirectUrlLink, so swapping one for the other leaves links
        /// unchanged.
        /// </summary>
        public static string ReplacementRedirectUrlLink = "rd.bizrate.com";


    }

}
