using ListingClientSociété;
using Xunit;

namespace ListingClientSociete.Tests
{
    public class RegistresTests
    {
        [Fact]
        public void Ajouter_AppendsInOrderAndLeavesEarlierArrayAsItWas()
        {
            Articles[] ArticlesAvant = Articles.Tableau;
            Articles A1 = new Articles(), A2 = new Articles();
            Articles.Ajouter(A1);
            Articles.Ajouter(A2);
            Assert.Equal(new[] { A1, A2 }, Articles.Tableau);
            Assert.Empty(ArticlesAvant);

            Commandes[] CommandesAvant = Commandes.Tableau;
            Commandes C1 = new Commandes(), C2 = new Commandes();
            Commandes.Ajouter(C1);
            Commandes.Ajouter(C2);
            Assert.Equal(new[] { C1, C2 }, Commandes.Tableau);
            Assert.Empty(CommandesAvant);

            Livraisons[] LivraisonsAvant = Livraisons.Tableau;
            Livraisons L1 = new Livraisons(), L2 = new Livraisons();
            Livraisons.Ajouter(L1);
            Livraisons.Ajouter(L2);
            Assert.Equal(new[] { L1, L2 }, Livraisons.Tableau);
            Assert.Empty(LivraisonsAvant);

            ServicedeLivraisons[] ServicesAvant = ServicedeLivraisons.Tableau;
            ServicedeLivraisons S1 = new ServicedeLivraisons(), S2 = new ServicedeLivraisons();
            ServicedeLivraisons.Ajouter(S1);
            ServicedeLivraisons.Ajouter(S2);
            Assert.Equal(new[] { S1, S2 }, ServicedeLivraisons.Tableau);
            Assert.Empty(ServicesAvant);
        }
    }
}
