/*
 * Checks four static registries, verifying that Ajouter adds items in call order and that the
 * array read before adding stays empty. Each registry must therefore start empty in the test run.
 */
using System;
using ListingClientSociété;
using Xunit;

namespace ListingClientSociete.Tests
{
    public class RegistresTests
    {
        [Fact]
        public void Ajouter_AppendsInOrderAndLeavesEarlierArrayAsItWas()
        {
            Verifier(() => Articles.Tableau, Articles.Ajouter);
            Verifier(() => Commandes.Tableau, Commandes.Ajouter);
            Verifier(() => Livraisons.Tableau, Livraisons.Ajouter);
            Verifier(() => ServicedeLivraisons.Tableau, ServicedeLivraisons.Ajouter);
        }

        private static void Verifier<T>(Func<T[]> Tableau, Action<T> Ajouter) where T : new()
        {
            T[] Avant = Tableau();
            T Premier = new T(), Second = new T();
            Ajouter(Premier);
            Ajouter(Second);
            // Exactly the two items are expected, so any item left from elsewhere in the run makes
            // this fail.
            Assert.Equal(new[] { Premier, Second }, Tableau());
            Assert.Empty(Avant);
        }
    }
}
