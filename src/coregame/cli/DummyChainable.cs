/*
 * A Chainable whose QFork, QThen and QWhenAll ignore their arguments and return this, so any chain
 * built on it stays this same inert instance.
 */
namespace coregame.cli {

    public class DummyChainable : Chainable {
        
        public override Chainable QFork(Chainable other) {
            return this;
        }

        public override Chainable QThen(Chainable other) {
            return this;
        }

        public override Chainable QWhenAll(Chainable[] others) {
            return this;
        }
    }
}
