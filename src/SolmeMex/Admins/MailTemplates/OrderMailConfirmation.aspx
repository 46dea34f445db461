<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>@@ProjectName@@ - your order</title></head>
<body style="font-family: Arial, Helvetica, sans-serif; font-size: 14px;">
    <h2><a href="http://@@ServerName@@/">@@ProjectName@@</a></h2>
    <p>Dear @@Name@@,</p>
    <p>Thank you for shopping with @@ProjectName@@. We received your order #@@OrderID@@ and we are preparing it.</p>
    <h3>Order details</h3>
    @@OrderDetails@@
    <p>@@ProjectName@@ team</p>
</body>
</html>
