using System.Globalization;
using System.Reflection;
using System.Drawing;
using System.Resources;

namespace PTcmbloc
{
    class CResources
    {
        #region Miembros Privados
        private readonly ResourceManager m_imagenes;
        #endregion Miembros Privados

        #region Constructores
        /// <summary>
        /// Constructor por defecto.
        /// </summary>
        public CResources()
        {
            // Cargo un almacén de recursos de tipo imagen.
            m_imagenes = new ResourceManager(Assembly.GetExecutingAssembly().GetName().Name + ".Resources",
                                             Assembly.GetExecutingAssembly());
            // Resource names are matched without regard to case, so a lookup for "flag_us" also
            // finds a resource stored under another casing.
            m_imagenes.IgnoreCase = true;
        }
        #endregion Constructores

        #region Métodos Públicos
        /// <summary>
        /// Devuelve una imagen a partir de su nombre.
        /// </summary>
        /// <param name="imagename">Nombre de la imagen (sin extensión.)</param>
        /// <returns>La imagen correspondiente al nombre indicado. En caso de no existir, devuelve NULL.</returns>
        public Image GetImage(string imagename)
        {
            // An unknown name makes GetObject return null, so callers get null rather than an
            // exception. InvariantCulture skips any culture-specific resource lookup.
            return (Image)m_imagenes.GetObject(imagename, CultureInfo.InvariantCulture);
        }
        #endregion Métodos Públicos
    }
}
