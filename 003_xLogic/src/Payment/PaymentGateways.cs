namespace xLogic.Payment;

// Placeholder: the payment helper writes these classes.
public class ZarinPallPaymentGateway { }
public class SepPaymentGateway { }
